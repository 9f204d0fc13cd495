/*
 * Holds one ranking row: name, score as text, time and kind.
 */
using UnityEngine;
public class ChartsInfo
{
	public string tName;
	public string score;
	public int time;
	public ChartsType chartsType;
}
