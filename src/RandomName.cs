/*
 * Shows a random name from MainUI on each enable and lets it be rerolled or saved, setting
 * _CreatOK once saved. Both button coroutines take MainUI's shared canClick lock, play a click,
 * wait 0.1 seconds, act and then release the lock, so presses made during the wait are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomName : MonoBehaviour
{
	public tk2dTextMesh t_Name;
	public Transform b_Random;

	public bool _CreatOK;
	/// <summary>
	/// SaveName stores this last generated value, not the label text.
	/// </summary>
	string _Name;

	void OnEnable()
	{
		RandomCreatName ();
	}
	
	IEnumerator CreatName()
	{
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal,1.0f);
			yield return new WaitForSeconds(0.1f);
			RandomCreatName();
			MainUI.Instance.canClick = true;
		}
	}

	void RandomCreatName()
	{
		_Name = MainUI.Instance.GetRandomName ();
		t_Name.text = _Name;
	}

	IEnumerator NameConfirm()
	{
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal,1.0f);
			yield return new WaitForSeconds(0.1f);
			SaveName();
			MainUI.Instance.canClick = true;
		}
	}

	void SaveName()
	{
		MainUI.Instance.SavePlayerName (_Name);
		_CreatOK = true;
	}
}
