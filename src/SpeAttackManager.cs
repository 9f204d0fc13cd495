using UnityEngine;

/// <summary>
/// Starts the special attack: the sweep wakes up and rises over the screen.
/// </summary>
public class SpeAttackManager : MonoBehaviour
{
	public SpeAttack speAttack;

	public void SpeAttack()
	{
		speAttack.gameObject.SetActive(true);
		speAttack.BeAttacking();
	}
}
