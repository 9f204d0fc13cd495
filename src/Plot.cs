/*
 * Runs the tutorial overlay: dialogue boxes that slide in and type out their text, a highlight
 * object (mash) with a pointing finger placed over the control being taught, a prop-frame preview,
 * and a free-item reward. Most guide entry points freeze play through Controller.Instance.isActive
 * and Time.timeScale and clear isEnd. The exits (Disappear, FinishUseProp, GuidePropDisplay,
 * GetFreeProp) restore that state, set isEnd and deactivate this GameObject. Animation steps wait
 * one frame with yield return 0, which does not depend on Time.timeScale, so boxes still animate
 * while the game is paused. Deactivation stops the running coroutines, and OnEnable hides every
 * piece again.
 */
using UnityEngine;
using System.Collections;

public class Plot : MonoBehaviour {
	/// <summary>
	/// The boxes are indexed directly. Index 0 is the player's box and index 1 is YuRou's, and both
	/// enter from the left. Index 2 is every other role's box and enters from the right. The array
	/// needs at least three entries.
	/// </summary>
	public Dialogue[] arrDialogue;
	
	private RoleDialogue[] roleDialogues;
	/// <summary>
	/// Position in roleDialogues. Only OnEnable and GuideUseProp reset it to 0, so DisplayDialogues
	/// continues from wherever it stands.
	/// </summary>
	private int roleDialogueIndex=0;
	/// <summary>
	/// Scratch start and end points of a slide-in, rebuilt from the box's current y and z before
	/// each entrance.
	/// </summary>
	Vector3 offScreenPos=Vector3.zero;
	Vector3 popPos=Vector3.zero;
	/// <summary>
	/// False while a guide runs; set to true by whichever exit finishes it.
	/// </summary>
	public bool isEnd;
	public GameObject mash;
	public GameObject s_Move;
	public GameObject propFrame;
	public tk2dButton button;
	/// <summary>
	/// Last computed highlight position, reused to place the finger relative to it.
	/// </summary>
	private Vector3 transferPosition;
	
	/// <summary>
	/// Horizontal distance for off-screen positions: -9.5 for the left boxes and +9.5 for the right
	/// one.
	/// </summary>
	private float rightCha=9.5f;
	/// <summary>
	/// Unity runs this on every activation. Hiding all pieces and clearing isShow here means the
	/// next guide slides its boxes in again instead of reusing the last layout.
	/// </summary>
	void OnEnable () {
		roleDialogueIndex=0;
		s_Move.SetActive(false);
		freeProp.SetActive(false);
		button.enabled=false;
		mash.SetActive(false);
		finger.gameObject.SetActive(false);
		propFrame.SetActive(false);
		foreach(Dialogue d in arrDialogue)
		{
			d.gameObject.SetActive(false);
			d.isShow=false;
		}
	}
	#region 基本对话浮层
	/// <summary>
	/// Entry point for a plain dialogue sequence. It freezes player control and game time, then
	/// animates the current line. isEnd stays false until Disappear runs after the last line.
	/// </summary>
	public void DisplayDialogues(RoleDialogue[] _roleDialogues)
	{
		Controller.Instance.isActive=false;
		isEnd=false;
		Time.timeScale=0;
		roleDialogues=_roleDialogues;
		StartCoroutine("DisplayDialogue");
	}
	
	/// <summary>
	/// Shows roleDialogues[roleDialogueIndex] in the box for its role. The tap button and all three
	/// click prompts stay off while it animates, so a tap can't skip ahead mid-line.
	/// </summary>
	IEnumerator DisplayDialogue()
	{
		button.enabled=false;
		arrDialogue[0].s_Click.SetActive(false);
		arrDialogue[1].s_Click.SetActive(false);
		arrDialogue[2].s_Click.SetActive(false);
		// Drives the typewriter loop below at one character per frame, so a 40-character line
		// takes 40 frames.
		int length=roleDialogues[roleDialogueIndex].content.Length;
		switch(roleDialogues[roleDialogueIndex].role)
		{
		case Role.YuRou:
			arrDialogue[1].icon.SetSprite("YuRou");
			arrDialogue[1].name.text=roleDialogues[roleDialogueIndex].speaker;
			arrDialogue[1].text.text=roleDialogues[roleDialogueIndex].content;
			// Hides all text before the box appears; maxChars then grows from 1 to length.
			arrDialogue[1].text.maxChars=0;
			
			// Plays the entrance only on first use. While isShow is true, the box keeps its place
			// and only its text is replaced.
			if(!arrDialogue[1].isShow)
			{
				offScreenPos=new Vector3(-rightCha,arrDialogue[1].transform.localPosition.y,arrDialogue[1].transform.localPosition.z);
				popPos=new Vector3(-0.25f,arrDialogue[1].transform.localPosition.y,arrDialogue[1].transform.localPosition.z);
				arrDialogue[1].gameObject.SetActive(true);
				// Slide plus the first half of the stretch. Over 21 frames, x moves from -9.5 to
				// -0.25 in 5% steps while the y scale rises from 0 to 0.5 (at i=20, 20*0.025 =
				// 0.5).
				for(int i=0;i<21;i++)
				{
					arrDialogue[1].transform.localPosition=Vector3.Lerp(offScreenPos,popPos,i*0.05f);
					arrDialogue[1].transform.localScale=new Vector3(1,i*0.025f,1);
					yield return 0;
				}
				// Second half: the y scale climbs from 0.55 to 1.0 in ten more frames, so a full
				// entrance takes 31 frames.
				for(int i=11;i<21;i++)
				{
					arrDialogue[1].transform.localScale=new Vector3(1,i*0.05f,1);
					yield return 0;
				}
				arrDialogue[1].isShow=true;
			}
			for(int i=1;i<=length;i++)
			{
				arrDialogue[1].text.maxChars=i;
				yield return 0;
			}

			arrDialogue[1].s_Click.SetActive(true);
			break;
		case Role.Player:
			// The player's portrait and name come from the chosen hero, not from the dialogue
			// entry. An unlisted hero leaves the previous sprite and name in place.
			switch(SceneManager.instance.tPlayerInfo.player)
			{
			case Player.Zhangfei:
				arrDialogue[0].icon.SetSprite("ZhangFei");
				arrDialogue[0].name.text="张飞";
				break;
			case Player.Machao:
				arrDialogue[0].icon.SetSprite("MaChao");
				arrDialogue[0].name.text="马超";
				break;
			case Player.Zhaoyun:
				arrDialogue[0].icon.SetSprite("ZhaoYun");
				arrDialogue[0].name.text="赵云";
				break;
			case Player.Huangzhong:
				arrDialogue[0].icon.SetSprite("HuangZhong");
				arrDialogue[0].name.text="黄忠";
				break;
			case Player.Guanyu:
				arrDialogue[0].icon.SetSprite("GuanYu");
				arrDialogue[0].name.text="关羽";
				break;
			default:
				break;
			}
			arrDialogue[0].text.text=roleDialogues[roleDialogueIndex].content;
			arrDialogue[0].text.maxChars=0;
			if(!arrDialogue[0].isShow)
			{
				offScreenPos=new Vector3(-rightCha,arrDialogue[0].transform.localPosition.y,arrDialogue[0].transform.localPosition.z);
				popPos=new Vector3(-0.25f,arrDialogue[0].transform.localPosition.y,arrDialogue[0].transform.localPosition.z);
				arrDialogue[0].gameObject.SetActive(true);
				for(int i=0;i<21;i++)
				{
					arrDialogue[0].transform.localPosition=Vector3.Lerp(offScreenPos,popPos,i*0.05f);
					arrDialogue[0].transform.localScale=new Vector3(1,i*0.025f,1);
					yield return 0;
				}
				for(int i=11;i<21;i++)
				{
					arrDialogue[0].transform.localScale=new Vector3(1,i*0.05f,1);
					yield return 0;
				}
				arrDialogue[0].isShow=true;
			}
			for(int i=1;i<=length;i++)
			{
				arrDialogue[0].text.maxChars=i;
				yield return 0;
			}
			arrDialogue[0].s_Click.SetActive(true);
			break;
		default:
			// Other roles use a sprite named exactly like their enum value, so the sprite
			// collection needs one entry per role name.
			arrDialogue[2].icon.SetSprite(roleDialogues[roleDialogueIndex].role.ToString());
			arrDialogue[2].name.text=roleDialogues[roleDialogueIndex].speaker;
			// Names longer than five characters get the smaller 0.5 scale; five or fewer get 0.6.
			if(roleDialogues[roleDialogueIndex].speaker.Length>5)
			{
				arrDialogue[2].name.scale=new Vector3(0.5f,0.5f,1);
			}
			else
			{
				arrDialogue[2].name.scale=new Vector3(0.6f,0.6f,1);
			}
			arrDialogue[2].text.text=roleDialogues[roleDialogueIndex].content;
			arrDialogue[2].text.maxChars=0;
			
			if(!arrDialogue[2].isShow)
			{
				// Mirror of the left-side entrance: the box starts at +9.5 and stops at +0.25.
				offScreenPos=new Vector3(rightCha,arrDialogue[2].transform.localPosition.y,arrDialogue[2].transform.localPosition.z);
				popPos=new Vector3(0.25f,arrDialogue[2].transform.localPosition.y,arrDialogue[2].transform.localPosition.z);
				arrDialogue[2].gameObject.SetActive(true);
				for(int i=0;i<21;i++)
				{
					arrDialogue[2].transform.localPosition=Vector3.Lerp(offScreenPos,popPos,i*0.05f);
					arrDialogue[2].transform.localScale=new Vector3(1,i*0.025f,1);
					yield return 0;
				}
				for(int i=11;i<21;i++)
				{
					arrDialogue[2].transform.localScale=new Vector3(1,i*0.05f,1);
					yield return 0;
				}
				arrDialogue[2].isShow=true;
			}
			for(int i=1;i<=length;i++)
			{
				arrDialogue[2].text.maxChars=i;
				yield return 0;
			}
			arrDialogue[2].s_Click.SetActive(true);
			break;
		}
		// Re-enabled only after typing completes, so a tap is accepted only for a fully shown
		// line.
		button.enabled=true;
	}
	/// <summary>
	/// Advances to the next line; once past the last line, it locks the button and plays the exit.
	/// With three lines, the third call makes the index 3, which is not below 3, so Disappear
	/// starts.
	/// </summary>
	public void DisplayNext()
	{
		roleDialogueIndex++;
		if(roleDialogueIndex<roleDialogues.Length)
		{
			StartCoroutine("DisplayDialogue");
		}
		else
		{
			button.enabled=false;
			StartCoroutine("Disappear");
		}
	}
	
	/// <summary>
	/// Closes every active box together by reversing the entrance. The y scale drops from 1.0 to
	/// 0.55 over ten frames, then 21 frames slide the boxes out while the scale falls from 0.5 to
	/// 0.
	/// </summary>
	IEnumerator Disappear()
	{
		arrDialogue[0].s_Click.SetActive(false);
		arrDialogue[1].s_Click.SetActive(false);
		arrDialogue[2].s_Click.SetActive(false);
		for(int i=20;i>=11;i--)
		{
			if(arrDialogue[0].gameObject.activeSelf)
			{
				arrDialogue[0].transform.localScale=new Vector3(1,i*0.05f,1);
			}
			if(arrDialogue[1].gameObject.activeSelf)
			{
				arrDialogue[1].transform.localScale=new Vector3(1,i*0.05f,1);
			}
			if(arrDialogue[2].gameObject.activeSelf)
			{
				arrDialogue[2].transform.localScale=new Vector3(1,i*0.05f,1);
			}
			yield return 0;
		}
		for(int i=20;i>=0;i--)
		{
			if(arrDialogue[0].gameObject.activeSelf)
			{
				// x runs from -0.25 at i=20 to -9.75 at i=0, moving rightCha*(20-i)*0.05 past the
				// resting point. The right box mirrors this with positive values.
				arrDialogue[0].transform.localPosition=new Vector3(-rightCha*(20-i)*0.05f-0.25f,arrDialogue[0].transform.localPosition.y,arrDialogue[0].transform.localPosition.z);
				arrDialogue[0].transform.localScale=new Vector3(1,i*0.025f,1);
			}
			if(arrDialogue[1].gameObject.activeSelf)
			{
				arrDialogue[1].transform.localPosition=new Vector3(-rightCha*(20-i)*0.05f-0.25f,arrDialogue[1].transform.localPosition.y,arrDialogue[1].transform.localPosition.z);
				arrDialogue[1].transform.localScale=new Vector3(1,i*0.025f,1);
			}
			if(arrDialogue[2].gameObject.activeSelf)
			{
				arrDialogue[2].transform.localPosition=new Vector3(rightCha*(20-i)*0.05f+0.25f,arrDialogue[2].transform.localPosition.y,arrDialogue[2].transform.localPosition.z);
				arrDialogue[2].transform.localScale=new Vector3(1,i*0.025f,1);
			}
			yield return 0;
		}
		// Control and time come back only after the boxes have left.
		Controller.Instance.isActive=true;
		isEnd=true;
		Time.timeScale=1;
		gameObject.SetActive(false);
	}
	#endregion
	#region 基于对话引导用道具
	/// <summary>
	/// Variant for guides that wait for a tap on the highlight. It shows only the first entry, in
	/// YuRou's box whatever the entry's role. It does not re-enable the tap button, so the line
	/// stays up until FinishUseProp closes the overlay.
	/// </summary>
	IEnumerator GuideUseProp(RoleDialogue[] roleDialogues)
	{
		Controller.Instance.isActive=false;
		Time.timeScale=0;
		// The parameter shadows the field, so this. is needed to store it.
		this.roleDialogues=roleDialogues;
		
		button.enabled=false;
		roleDialogueIndex=0;
		int length=roleDialogues[roleDialogueIndex].content.Length;
		{
			arrDialogue[1].icon.SetSprite("YuRou");
			arrDialogue[1].name.text=roleDialogues[roleDialogueIndex].speaker;
			arrDialogue[1].text.text=roleDialogues[roleDialogueIndex].content;
			arrDialogue[1].text.maxChars=0;
			
			arrDialogue[1].s_Click.SetActive(false);
			if(!arrDialogue[1].isShow)
			{
				offScreenPos=new Vector3(-rightCha,arrDialogue[1].transform.localPosition.y,arrDialogue[1].transform.localPosition.z);
				popPos=new Vector3(-0.25f,arrDialogue[1].transform.localPosition.y,arrDialogue[1].transform.localPosition.z);
				arrDialogue[1].gameObject.SetActive(true);
				for(int i=0;i<21;i++)
				{
					arrDialogue[1].transform.localPosition=Vector3.Lerp(offScreenPos,popPos,i*0.05f);
					arrDialogue[1].transform.localScale=new Vector3(1,i*0.025f,1);
					yield return 0;
				}
				for(int i=11;i<21;i++)
				{
					arrDialogue[1].transform.localScale=new Vector3(1,i*0.05f,1);
					yield return 0;
				}
				arrDialogue[1].isShow=true;
			}
			for(int i=1;i<=length;i++)
			{
				arrDialogue[1].text.maxChars=i;
				yield return 0;
			}
			
			arrDialogue[1].s_Click.SetActive(true);
		}
	}
	
	/// <summary>
	/// Closes a tap-the-highlight guide. It turns off the highlight's collider and button so they
	/// can't fire again, restores control and time, and deactivates without the Disappear
	/// animation.
	/// </summary>
	public void FinishUseProp()
	{
		mash.collider.enabled=false;
		mash.GetComponent<tk2dButton>().enabled=false;
		Controller.Instance.isActive=true;
		isEnd=true;
		
		finger.gameObject.SetActive(false);
		
		Time.timeScale=1;
		
		gameObject.SetActive(false);
	}
	#endregion
	#region 具体引导
	public void GuideCollider(RoleDialogue[] _roleDialogues)
	{
		DisplayDialogues(_roleDialogues);
		mash.SetActive(true);
		// Layouts are tuned for a height/width ratio of 1.78. When the ratio is more than 0.05
		// away, positions scale by ratio/1.78. A 768-wide, 1024-high screen gives 1.333, so y
		// becomes -4.5*0.749 ≈ -3.37. A 1080-wide, 1920-high screen gives 1.778 and keeps -4.5.
		if(Mathf.Abs((float)Screen.height/Screen.width-1.78f)>0.05f)
		{
			transferPosition=new Vector3(0,-4.5f*((float)Screen.height/Screen.width/1.78f),0);
		}
		else
		{
			transferPosition=new Vector3(0,-4.5f,0);
		}
		mash.transform.localPosition=transferPosition;
		mash.transform.localScale=new Vector3(3,3,1);
		finger.gameObject.SetActive (true);
		finger.transform.localPosition=transferPosition+new Vector3(0,-0.6f,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,-90);
	}
	/// <summary>
	/// Dialogue plus a looping swipe hint. MoveGuide never ends by itself and stops only when
	/// Disappear deactivates this object.
	/// </summary>
	public void GuideMove(RoleDialogue[] _roleDialogues)
	{
		DisplayDialogues(_roleDialogues);
		s_Move.SetActive(true);
		StartCoroutine("MoveGuide");
	}
	/// <summary>
	/// Slides s_Move from x 0 to 3.0 over 51 frames (0.06 per frame) at y -3.5. It then pauses ten
	/// frames and jumps back to 0.
	/// </summary>
	IEnumerator MoveGuide()
	{
		int j;
		while(true)
		{
			for(int i=0;i<=50;i++)
			{
				s_Move.transform.localPosition=new Vector3(i*0.06f,-3.5f,-1);
				yield return 0;
			}
			for(j=0;j<10;j++)
			{
				yield return 0;
			}

		}
	}
	
	/// <summary>
	/// Prop preview without dialogue. It neither pauses the game nor touches Controller.
	/// </summary>
	public void GuideProp()
	{
		isEnd=false;
		propFrame.SetActive(true);
		StartCoroutine("GuidePropDisplay");
	}
	IEnumerator GuidePropDisplay()
	{
		for(int i=0;i<=20;i++)
		{
			propFrame.transform.localScale=new Vector3(1,i*0.05f,1);
			yield return 0;
		}
		GameObject[] gameObjs=propFrame.GetComponent<PropFrame>().items;
		foreach(GameObject go in gameObjs)
		{
			go.SetActive(true);
		}
		// WaitForSeconds counts scaled time, so these three seconds pass only while Time.timeScale
		// is above zero; nothing on this path sets it.
		yield return new WaitForSeconds(3);
		GameObject[] gameObjs1=propFrame.GetComponent<PropFrame>().items;
		foreach(GameObject go in gameObjs1)
		{
			go.SetActive(false);
		}
		for(int i=20;i>=0;i--)
		{
			propFrame.transform.localScale=new Vector3(1,i*0.05f,1);
			yield return 0;
		}
		isEnd=true;
		MainUI.Instance.FinishPropGuide();
	    propFrame.SetActive(false);
		gameObject.SetActive(false);
	}
	public void GuideMonsterOne(RoleDialogue[] _roleDialogues)
	{
		DisplayDialogues(_roleDialogues);
		mash.SetActive(true);
		mash.transform.localScale=new Vector3(3,3,1);
		if(Mathf.Abs((float)Screen.height/Screen.width-1.78f)>0.05f)
		{
			// Both x and y scale with ratio/1.78 here, whereas GuideCollider moves only y.
			transferPosition=new Vector3(-3.2f*((float)Screen.height/Screen.width/1.78f),4.3f*((float)Screen.height/Screen.width/1.78f),0);
		}
		else
		{
			transferPosition=new Vector3(-3.2f,4.3f,0);
		}
		mash.transform.localPosition=transferPosition;
		finger.gameObject.SetActive (true);
		finger.transform.localPosition=transferPosition+new Vector3(0.9f,0,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,-90);
	}
	public void GuideWeaponLevel(RoleDialogue[] _roleDialogues)
	{
		DisplayDialogues(_roleDialogues);
		mash.SetActive(true);
		if(Mathf.Abs((float)Screen.height/Screen.width-1.78f)>0.05f)
		{
			transferPosition=new Vector3(0.2f,7.9f*((float)Screen.height/Screen.width/1.78f),0);
		}
		else
		{
			transferPosition=new Vector3(0.2f,7.9f,0);
		}
		mash.transform.localPosition=transferPosition;
		// A flat 5 by 0.5 highlight over a horizontal bar, with the finger 0.2 above it and turned
		// 180 degrees.
		mash.transform.localScale=new Vector3(5,0.5f,1);
		finger.gameObject.SetActive (true);
		finger.transform.localPosition=transferPosition+new Vector3(0,0.2f,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,180);
	}
	public void GuideBomb(RoleDialogue[] _roleDialogues)
	{
		DisplayDialogues(_roleDialogues);
		mash.SetActive(true);
		if(Mathf.Abs((float)Screen.height/Screen.width-1.78f)>0.05f)
		{
			transferPosition=new Vector3(2.5f*((float)Screen.height/Screen.width/1.78f),-4.4f*((float)Screen.height/Screen.width/1.78f),0);
		}
		else
		{
			transferPosition=new Vector3(2.5f,-4.4f,0);
		}
		mash.transform.localPosition=transferPosition;
		mash.transform.localScale=new Vector3(4,4,1);
		finger.gameObject.SetActive (true);
		finger.transform.localPosition=transferPosition+new Vector3(-1.3f,0,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,90);
	}
	public void GuideHeal(RoleDialogue[] _roleDialogues)
	{
		isEnd=false;

		StartCoroutine("GuideUseProp",_roleDialogues);
		mash.SetActive(true);
		// Moves the highlight in world space onto heal_Trans's x and y while keeping its own z.
		mash.transform.position=new Vector3(heal_Trans.position.x,heal_Trans.position.y,mash.transform.position.z);
		mash.transform.localScale=new Vector3(2,2,1);
		// Unlike the plain dialogue guides, this one makes the highlight clickable; FinishUseProp
		// turns the highlight's collider and button off again.
		mash.collider.enabled=true;
		mash.GetComponent<tk2dButton>().enabled=true;
		finger.gameObject.SetActive (true);
		// Reads the local position after the world-space move above, so the finger follows
		// wherever heal_Trans put the highlight.
		finger.transform.localPosition=mash.transform.localPosition+new Vector3(0.4f,0,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,-90);
		finger.GetComponent<GuideHand>().GuideBattle();
	}
	public void GuideSpeAttack(RoleDialogue[] _roleDialogues)
	{
		isEnd=false;
		
		StartCoroutine("GuideUseProp",_roleDialogues);
		mash.SetActive(true);
		mash.transform.position=new Vector3(speAttac_Trans.position.x,speAttac_Trans.position.y,mash.transform.position.z);
		mash.transform.localScale=new Vector3(2,2,1);
		mash.collider.enabled=true;
		mash.GetComponent<tk2dButton>().enabled=true;
		finger.gameObject.SetActive (true);
		finger.transform.localPosition=mash.transform.localPosition+new Vector3(0.4f,0,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,-90);
		finger.GetComponent<GuideHand>().GuideBattle();
	}
	public void GuideWin(RoleDialogue[] _roleDialogues)
	{
		isEnd=false;
		
		StartCoroutine("GuideUseProp",_roleDialogues);
		mash.SetActive(true);
		// GuideWin and GuideSecondWin build the same fixed layout at (-1.8, -5.7), with the finger
		// on that spot.
		mash.transform.localPosition=new Vector3(-1.8f,-5.7f,0);
		mash.transform.localScale=new Vector3(3.5f,1.5f,1);
		mash.collider.enabled=true;
		mash.GetComponent<tk2dButton>().enabled=true;
		finger.gameObject.SetActive (true);
		finger.transform.localPosition=new Vector3(-1.8f,-5.7f,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,180);
		finger.GetComponent<GuideHand>().GuideBattle();
	}
	public void GuideSecondWin(RoleDialogue[] _roleDialogues)
	{
		isEnd=false;
		
		StartCoroutine("GuideUseProp",_roleDialogues);
		mash.SetActive(true);
		mash.transform.localPosition=new Vector3(-1.8f,-5.7f,0);
		mash.transform.localScale=new Vector3(3.5f,1.5f,1);
		mash.collider.enabled=true;
		mash.GetComponent<tk2dButton>().enabled=true;
		finger.gameObject.SetActive (true);
		finger.transform.localPosition=new Vector3(-1.8f,-5.7f,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,180);
		finger.GetComponent<GuideHand>().GuideBattle();
	}
	/// <summary>
	/// Same highlight as GuideWin, but with no dialogue and no pause; control and time are left as
	/// they are.
	/// </summary>
	public void GuideChaTwo()
	{
		isEnd=false;

		mash.SetActive(true);
		mash.transform.localPosition=new Vector3(-1.8f,-5.7f,0);
		mash.transform.localScale=new Vector3(3.5f,1.5f,1);
		mash.collider.enabled=true;
		mash.GetComponent<tk2dButton>().enabled=true;
		finger.gameObject.SetActive (true);
		finger.transform.localPosition=new Vector3(-1.8f,-5.7f,-0.5f);
		finger.transform.localRotation=Quaternion.Euler(0,0,180);
		finger.GetComponent<GuideHand>().GuideBattle();
	}

	#endregion
	#region 具体引导后的道具奖励
	/// <summary>
	/// Reward popup. It pauses time, turns off multi-touch, and stretches freeProp open over ten
	/// frames (y scale 0.1 to 1.0); GetFreeProp undoes all of this.
	/// </summary>
	IEnumerator GetProp()
	{
		
		
		freeProp.SetActive(true);
		Time.timeScale=0;
		isEnd=false;
		
		Input.multiTouchEnabled=false;
		for(int i=1;i<=10;i++)
		{
			freeProp.transform.localScale=new Vector3(1,i*0.1f,1);
			yield return 0;
		}
	}
	
	#region 消息获取的处理区域
	public GameObject effect_Select;
	public GameObject b_Confirm;
	public Transform finger;
	public GameObject freeProp;
	public ShopItemType shopItemType;
	public Transform drumstItem;//零件挂接点
	public Transform shieldItem;//道具挂接点
	public Transform speAttItem;//特攻挂接点
	public Transform heal_Trans;//补充气力零件位置
	public Transform speAttac_Trans;//特殊攻击挂接点位置
	//第一个零件
	void ChooseDrumstick()
	{
		// canClick guards against a second choice. The first tap clears it, and GetFreeProp sets
		// it back only after the reward is given.
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick=false;
			// Read by GetFreeProp after its delay.
			shopItemType=ShopItemType.Drumstick;
			StartCoroutine("GetFreeProp");
		}
	}
	//第2个道具
	void ChooseShield()
	{
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick=false;
			shopItemType=ShopItemType.Shield;
			StartCoroutine("GetFreeProp");
		}
	}
	//第3个道具
	void ChooseSpeAttack()
	{
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick=false;
			shopItemType=ShopItemType.SpeAttack;
			StartCoroutine("GetFreeProp");
		}
	}

	/// <summary>
	/// Grants the chosen free item after a click sound and a ten-frame delay, then closes the
	/// overlay.
	/// </summary>
	IEnumerator GetFreeProp()
	{
		
		SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal,1);
		for(int i=0;i<10;i++)
		{
			yield return 0;
		}
		switch(shopItemType)
		{
		case ShopItemType.Drumstick:
			
			// The count is assigned rather than added, so choosing again still leaves one free
			// item. The display shows free plus owned: two owned drumsticks show as 3.
			SceneManager.instance.tPlayerInfo.freeDrumstickNum=1;
			UIBattleManager.instance.UpdateDrumCount(SceneManager.instance.tPlayerInfo.freeDrumstickNum+SceneManager.instance.tPlayerInfo.iDrumCount);

			break;
		case ShopItemType.Shield:
			
			SceneManager.instance.tPlayerInfo.freeShieldNum=1;

			UIBattleManager.instance.UpdateShieldCount(SceneManager.instance.tPlayerInfo.freeShieldNum+SceneManager.instance.tPlayerInfo.iShieldCount);
			break;
		case ShopItemType.SpeAttack:
			SceneManager.instance.tPlayerInfo.freeSpeAttackNum=1;

			UIBattleManager.instance.UpdateSpeAttackCount(SceneManager.instance.tPlayerInfo.freeSpeAttackNum+SceneManager.instance.tPlayerInfo.iSpeAttackCount);
			break;
		default :
			break;
		}
		
		// Restores what GetProp changed and re-opens clicking before deactivating.
		Time.timeScale=1;
		isEnd=true;
		Input.multiTouchEnabled=true;
		MainUI.Instance.canClick=true;
		
		gameObject.SetActive(false);
	}
    #endregion
    #endregion
}
