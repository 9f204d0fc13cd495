/*
 * Holds an inspector-assigned array of Chapter entries for other components to read.
 */
using UnityEngine;

public class DegreeChapters : MonoBehaviour {

	public Chapter[] chapters;

}
