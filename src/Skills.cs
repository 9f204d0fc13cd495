/*
 * Holds ten skill id strings, "1001" to "1010", in order.
 */
using UnityEngine;

public class Skills
{
	public string[] arrSkillOrder = new string[10] { "1001", "1002", "1003", "1004", "1005", "1006", "1007", "1008", "1009", "1010"};
}
