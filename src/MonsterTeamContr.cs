/*
 * Drives a group of monsters along a list of movement segments with iTween, one segment per run of
 * MovePath. The index i picks the segment; each run waits a frame, builds an iTween Hashtable from
 * that segment, starts a MoveTo or RotateTo on this object, then advances i. A segment's data can
 * name an oncomplete message, which iTween sends by name to this gameObject. The private handlers
 * below fit that shape, and most of them start MovePath again so the path continues. ResetTeam
 * must run before StartPath, because it creates monsterTeam and links its path to
 * monsterMovingPropertys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterTeamContr : MonoBehaviour 
{
	/// <summary>
	/// Index of the next segment MovePath will run. Only ResetTeam sets it back to 0.
	/// </summary>
	public int i = 0;
    public MonsterTeam monsterTeam;

    /// <summary>
    /// CheckBoss polls this flag every frame.
    /// </summary>
    public bool ishaveboss;
	public List<MonsterController> monsterControllers = new List<MonsterController>();
	/// <summary>
	/// After ResetTeam this same list object is monsterTeam.teamMovePath, so segments added here
	/// are the ones MovePath reads.
	/// </summary>
	public List<MonsterMovingProperty> monsterMovingPropertys = new List<MonsterMovingProperty>();

	public void ResetTeam()
	{
		// Stops a MovePath still waiting out its first frame, so it cannot read the team that is
		// replaced below.
		StopMove();
		i = 0;
		ishaveboss = false;
		monsterControllers.Clear();
		monsterMovingPropertys.Clear();
		monsterTeam = new MonsterTeam();
		// Assigns the list by reference, not a copy, so later Adds to monsterMovingPropertys
		// extend the path.
		monsterTeam.teamMovePath = monsterMovingPropertys;
	}

	public void StartPath()
	{
		Moving();
	}

	public void Moving()
	{
		// Started by name because Unity's StopCoroutine(string) only stops coroutines that were
		// started by name.
		StartCoroutine("MovePath");
	}
	
	public void StopMove()
	{
		StopCoroutine("MovePath");
	}
	
	IEnumerator MovePath()
	{
		
		yield return 0;
		// Once i reaches Count nothing is started, and the chain of segments ends.
		if(i < monsterTeam.teamMovePath.Count)
		{
			Hashtable ht = new Hashtable();
			// The tween kind is set once for the whole team, so every segment is tweened the same
			// way. Any other value starts nothing, but i still advances.
			switch(monsterTeam._iTweenType)
			{
				case ITweenType.Move:
					Vector3[] paths = monsterTeam.teamMovePath[i]._movingPath;
					ht.Add("path",paths);
					ht.Add("easeType",iTween.EaseType.linear);		
					ht.Add("speed",monsterTeam.teamMovePath[i].movingSpeed);
					// movingPathStopValue becomes iTween's delay, a wait before this segment
					// starts moving.
					ht.Add("delay",monsterTeam.teamMovePath[i].movingPathStopValue);
					ht.Add("loopType", monsterTeam.teamMovePath[i].movingType);
					// Without an oncomplete entry, nothing started by this segment runs MovePath
					// again, so the path stops after it.
					if(monsterTeam.teamMovePath[i].data.Count > 0 && monsterTeam.teamMovePath[i].data.ContainsKey("oncomplete"))
					{
						ht.Add("oncomplete",monsterTeam.teamMovePath[i].data["oncomplete"]);
						if(monsterTeam.teamMovePath[i].data.ContainsKey("oncompleteparams"))
						{
							ht.Add("oncompleteparams",monsterTeam.teamMovePath[i].data["oncompleteparams"]);
						}					
					}
				
					iTween.MoveTo(this.gameObject,ht);
					break;
				case ITweenType.Rotate:
					// A rotate step uses only the first entry of _movingPath as the target rotation.
					Vector3[] rotations = monsterTeam.teamMovePath[i]._movingPath;
					// If _movingPath is empty this throws IndexOutOfRangeException.
					ht.Add("rotation",rotations[0]);
					ht.Add("easeType",iTween.EaseType.linear);		
					ht.Add("speed",monsterTeam.teamMovePath[i].movingSpeed);
					ht.Add("delay",monsterTeam.teamMovePath[i].movingPathStopValue);
					ht.Add("loopType", monsterTeam.teamMovePath[i].movingType);
					if(monsterTeam.teamMovePath[i].data.Count > 0 && monsterTeam.teamMovePath[i].data.ContainsKey("oncomplete"))
					{
						ht.Add("oncomplete",monsterTeam.teamMovePath[i].data["oncomplete"]);
						if(monsterTeam.teamMovePath[i].data.ContainsKey("oncompleteparams"))
						{
							ht.Add("oncompleteparams",monsterTeam.teamMovePath[i].data["oncompleteparams"]);
						}					
					}
				
					iTween.RotateTo(this.gameObject,ht);
					break;
			}
			
			// For example, with 3 segments the first three runs tween segments 0, 1 and 2, and a
			// fourth run does nothing.
			i++;
		}
		
	}
	
	//调用子级所有怪物释放炸弹
	void EmitCartAll()
	{
		// Unity's GetComponentsInChildren also returns a MonsterController on this object itself,
		// not just on its descendants.
		foreach(MonsterController monsterScript in this.transform.GetComponentsInChildren(typeof(MonsterController)))
		{
			monsterScript.EmitCart();
		}
		
		StartCoroutine("MovePath");
	}
	
	void MoveNext()
	{
		StartCoroutine("MovePath");
	}
	
	//销毁整组怪
	void DestroyGroup()
	{
		StartCoroutine("DestroyTheGroup");
	}
	
	/// <summary>
	/// Destroys one child per frame and counts each one as a dead monster. Destroy takes effect at
	/// the end of the frame, so childCount only drops after the yield; without the yield, the loop
	/// would keep destroying the same child 0.
	/// </summary>
	IEnumerator DestroyTheGroup()
	{
		while(this.transform.childCount > 0)
		{
			Destroy(this.transform.GetChild(0).gameObject);
			
			// Both boss flags are cleared on every pass, not just once.
			if(SceneManager.instance.isHitBoss)
			{
				SceneManager.instance.isHitBoss = false;
			}
			if(SceneManager.instance.bossFoul)
			{
				SceneManager.instance.bossFoul = false;
			}
			SceneManager.instance.deadMonsterNum ++;
			yield return 0;
			
		}
	}
	
	
	void NextGroup()
	{
		// Raises a flag for MonsterManager, then continues this team's path.
		MonsterManager.instance.isNextGroup = true;
	
		StartCoroutine("MovePath");
	}
	
	/// <summary>
	/// Expects "speed,interval", for example "0.8,2". Fewer than two parts throws
	/// IndexOutOfRangeException, and non-numbers throw FormatException. float.Parse follows the
	/// current culture's decimal separator.
	/// </summary>
	void HammerAttack(string arguments)
	{
		float interval , speed;
		char[] b = {','};
		string[] parts = arguments.Split(b);
		speed = float.Parse(parts[0]);
		interval = float.Parse(parts[1]);
		
		if(this.transform.childCount > 0)
		{
			// Only the first MonsterController found gets the order, and only the parsed interval
			// is passed on.
			this.transform.GetComponentInChildren<MonsterController>().HammerAttack(interval);
		}
		
		StartCoroutine("MovePath");
	}
	
	/// <summary>
	/// Takes the same "speed,interval" string as HammerAttack and passes both values to the first
	/// MonsterController found.
	/// </summary>
	void ZuanAttack(string s)
	{
		float interval , speed;
		char[] b = {','};
		string[] parts = s.Split(b);
		speed = float.Parse(parts[0]);
		interval = float.Parse(parts[1]);
		
		if(transform.childCount>0)
		{
			transform.GetComponentInChildren<MonsterController>().ZuanAttack(speed,interval);

		}
		StartCoroutine("MovePath");

	}
	
	void MoonAttack(string s)
	{
		float interval , speed;
		char[] b = {','};
		string[] parts = s.Split(b);
		speed = float.Parse(parts[0]);
		interval = float.Parse(parts[1]);
		
		if(this.transform.childCount > 0)
		{
			this.transform.GetComponentInChildren<MonsterController>().MoonAttack(speed,interval);
		}
	
		StartCoroutine("MovePath");
	}

	
	//箭雨
	void ArrowAttack(string str)
	{
		float speed,interval;
		char[] a = {','};
		string[] parts = str.Split(a);
		speed = float.Parse(parts[0]);
		interval = float.Parse(parts[1]);
		if(transform.childCount>0)
		{
			transform.GetComponentInChildren<MonsterController>().ArrowAttack(speed,interval);
		}
		StartCoroutine("MovePath");

	}
	
	
	//炮弹s
	void StoneAttack(string str)
	{
		float speed,interval;
		char[] a = {','};
		string[] parts = str.Split(a);
		speed = float.Parse(parts[0]);
		interval = float.Parse(parts[1]);
		if(transform.childCount>0)
		{
			transform.GetComponentInChildren<MonsterController>().StoneAttack(speed,interval);
		}
		StartCoroutine("MovePath");
	}
	
	/// <summary>
	/// The first value of the string is a duration rather than a speed.
	/// </summary>
	void PoisonAttack(string str)
	{
		float duration,interval;
		
		char[] a = {','};
		string[] parts = str.Split(a);
		duration = float.Parse(parts[0]);
		interval = float.Parse(parts[1]);
		
		
		if(this.transform.childCount > 0)
		{
			this.transform.GetComponentInChildren<MonsterController>().PoisonAttack(duration,interval);
		}
	
		StartCoroutine("MovePath");
	}
	
	/// <summary>
	/// Shows the warning prefab under SceneManager and plays the warning sound. When b_mPlot is
	/// set, it waits until that object is destroyed, then pauses time and opens the dialogues.
	/// </summary>
	IEnumerator BossWarning()
	{
		GameObject jingGao = Instantiate(Resources.Load("Boss/jinggao", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		jingGao.transform.parent = SceneManager.instance.transform;
		jingGao.transform.localScale = Vector3.one;
		// Set after parenting, so this is a world position with the z at -4.4.
		jingGao .transform.position = new Vector3 (0, 0, -4.4f);
		
		SoundManager._SoundManager.PlaySound(SoundType.BossWarning,1f);
		if(SceneManager.instance.b_mPlot)
		{
			while(jingGao != null)
			{
				yield return 0;
			}
			Time.timeScale = 0;
			
			SceneManager.instance.plot.gameObject.SetActive(true);
			SceneManager.instance.plot.DisplayDialogues(SceneManager.instance.m_dialogues);
		}
		
		// The next segment starts here even while Time.timeScale is 0.
		StartCoroutine("MovePath");
	}
	
	/// <summary>
	/// DontRequireReceiver keeps SendMessage from logging an error when the first child has no
	/// matching method. Each "One" variant also starts CheckBoss, while the "Two" variants do not.
	/// </summary>
	void ZJ_AttacksOne()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("ZJ_AttacksOne",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		// Lets a later ishaveboss cut the tween just started and move on to the following segment.
		StartCoroutine("CheckBoss");
	}
	
	void ZJ_AttacksTwo()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("ZJ_AttacksTwo",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
	}
	
	void DZ_AttacksOne()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("DZ_AttacksOne",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		
		StartCoroutine("CheckBoss");
	}
	
	void DZ_AttacksTwo()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("DZ_AttacksTwo",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
	}
	
	void DC_AttacksOne()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("DC_AttacksOne",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		StartCoroutine("CheckBoss");
	}
	
	void DC_AttacksTwo()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("DC_AttacksTwo",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		
	}

	void SSX_AttacksOne()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("SSX_AttacksOne",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		StartCoroutine("CheckBoss");
	}
	
	void SSX_AttacksTwo()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("SSX_AttacksTwo",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		
	}

	void YS_AttacksOne()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("YS_AttacksOne",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		StartCoroutine("CheckBoss");
	}
	
	void YS_AttacksTwo()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("YS_AttacksTwo",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		
	}

	void CWJ_AttacksOne()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("CWJ_AttacksOne",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		StartCoroutine("CheckBoss");
	}
	
	void CWJ_AttacksTwo()
	{
		if(transform.childCount>0)
			transform.GetChild(0).SendMessage("CWJ_AttacksTwo",SendMessageOptions.DontRequireReceiver);
		StartCoroutine("MovePath");
		
	}
	
	void BossBehaviour()
	{
		if(transform.childCount>0)
			transform.GetChild(0).GetComponent<MonsterController>().EmitCart();
		StartCoroutine("MovePath");
		
		StartCoroutine("CheckBoss");
	}
	
	IEnumerator CheckBoss()
	{
		// Polls every frame until ishaveboss is set. It then drops the current tween and starts
		// another step at once. Its caller has already started one step itself. Checks left by
		// earlier steps stop here, so the flag starts one step only.
		while(!ishaveboss)
		{
			yield return 0;
		}
		StopCoroutine("CheckBoss");
		Destroy(GetComponent<iTween>());
		StartCoroutine("MovePath");
	}
	
	public GameObject targetGo;
	/// <summary>
	/// Expects "x,y,z", for example "1,0,-2". Fewer than three parts throws
	/// IndexOutOfRangeException.
	/// </summary>
	void BombWarn(string arguments)
	{
		Vector3 warnPos;
		char[] arg = {','};
		string[] args = arguments.Split(arg);
		warnPos = new Vector3(float.Parse(args[0]),float.Parse(args[1]),float.Parse(args[2]));
		targetGo = PropManager.Instance.GetPorp(PropType.bombTarget);
		targetGo.transform.position = warnPos;
		targetGo.SetActive(true);
		targetGo.GetComponent<Prop>().InitPorp(0.0f);

		if(MainUI.Instance.isBombGuide)
		{
			// The guide pauses time itself, while MovePath below still starts the next segment.
			StartCoroutine("GuideBomb");
		}
		
		StartCoroutine("MovePath");
	}
	
	/// <summary>
	/// Pauses time, shows one dialogue line and waits frame by frame until the plot ends. Yielding
	/// 0 still resumes each frame while timeScale is 0.
	/// </summary>
	IEnumerator GuideBomb()
	{
		Time.timeScale = 0.0f;
		
		RoleDialogue[] rds = new RoleDialogue[1];
		RoleDialogue rd = new RoleDialogue();
		rd.role = Role.YuRou;
		rd.speaker = "雨柔";
		rd.content = "黄巾死士将会降临，在该区域内造成极大伤害";
		rds[0] = rd;
		
		SceneManager.instance.plot.gameObject.SetActive(true);
		SceneManager.instance.plot.GuideBomb(rds);
		
		while(!SceneManager.instance.plot.isEnd){
			yield return 0;
		}
		
		MainUI.Instance.FinishBombGuide();
	}
	
	/// <summary>
	/// Stops a pending MovePath and removes the active tween, so movement halts partway through a
	/// segment. i is kept, so the next MovePath runs the following segment.
	/// </summary>
	public void StopMovePath()
	{
		StopCoroutine("MovePath");
		Destroy(GetComponent<iTween>());
	}
	
	/// <summary>
	/// Unlike most handlers, this one does not start MovePath, so the path does not continue from
	/// here.
	/// </summary>
	void BeBomb()
	{
		transform.GetComponentInChildren<MonsterController>().InitBomb();
	}
	
	/// <summary>
	/// Starts the guide only when MainUI asks for it, but continues the path either way.
	/// </summary>
	void GuideMonsterOne()
	{
		if(MainUI.Instance.isMonsterOneGuide)
		{
			StartCoroutine("MonsterOneShow");
		}
		
		StartCoroutine("MovePath");
	}
	
	IEnumerator MonsterOneShow()
	{
		Time.timeScale = 0.0f;
		
		RoleDialogue[] rds = new RoleDialogue[1];
		RoleDialogue rd = new RoleDialogue();
		rd.role = Role.YuRou;
		rd.speaker = "雨柔";
		rd.content = "黄巾行者：无攻击能力，但是被撞上会造成大量伤害";
		rds[0] = rd;
		
		SceneManager.instance.plot.gameObject.SetActive(true);
		SceneManager.instance.plot.GuideMonsterOne(rds);
		
		while(!SceneManager.instance.plot.isEnd)
		{
			yield return 0;
		}
		
		MainUI.Instance.FinishMonsterOneGuide();
	}
	
	void GuideSpeAttack()
	{
		if(MainUI.Instance.isSpeAttackGuide)
		{
			StartCoroutine("SpeAttackShow");
		}
		
		StartCoroutine("MovePath");
	}
	
	/// <summary>
	/// After the dialogue ends, fires the special attack and then marks this guide as finished.
	/// </summary>
	IEnumerator SpeAttackShow()
	{
		Time.timeScale = 0.0f;
		
		RoleDialogue[] rds = new RoleDialogue[1];
		RoleDialogue rd = new RoleDialogue();
		rd.role = Role.YuRou;
		rd.speaker = "雨柔";
		rd.content = "将军！敌人好强大哦，我们使用致命电幕消灭他们吧！";
		rds[0] = rd;
		
		SceneManager.instance.plot.gameObject.SetActive(true);
		SceneManager.instance.plot.GuideSpeAttack(rds);
		
		while(!SceneManager.instance.plot.isEnd)
		{
			yield return 0;
		}
		
		Controller.Instance.UseSpeAttack();
		MainUI.Instance.FinishSpeAttackGuide();
	}
}
