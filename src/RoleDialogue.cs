/*
 * Data record pairing a Role with a line of dialogue and a speaker.
 */
using UnityEngine;

public class RoleDialogue
{
	public Role role;
	public string content;
	public string speaker;
}
