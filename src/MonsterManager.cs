/*
 * Spawns monster waves, pools monster objects and decides when each wave is cleared and when the
 * level ends. StartWork starts a looping coroutine that asks SceneManager for the current wave's
 * group and runs CreatMonsters to spawn its teams one after another into reusable team
 * controllers. The loop then polls every half second, picking a target monster, until every team
 * controller is empty or isNextGroup is set. GetMonster takes a monster from a per-type pool or
 * instantiates it, then attaches emitter prefabs configured from the attack property stored by
 * SetAttackProperty; ReturMonster strips the emitters and puts the monster back in the pool. After
 * the last wave, story mode ends the show, while other modes raise the level and prepare the next
 * battle.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;


public class MonsterManager : MonoBehaviour {



	/// <summary>
	/// Assigned in Awake, so a second manager in the scene would replace the first as the shared
	/// reference.
	/// </summary>
	public static MonsterManager instance;

	//怪物的父显卡对象
	public Transform monstersParent;



	//每个小队管理
	public List<MonsterTeamContr> teamControls;



	private List<MonsterGroup> _monsterGroups;

	private int _currentKX = 0;

	//一个kx的一小波怪物
	private MonsterGroup _currentGroup;


	//当前波数
	private int currentGroup = 1;
	//kx总波数
	public int totalGroup;


	/// <summary>
	/// Set true by the wave loop when no team controller has child objects, meaning the wave is
	/// cleared; false while any team still holds one.
	/// </summary>
	public bool isShow;
	/// <summary>
	/// Set from outside to end the current wave's wait early; the wave loop clears it again before
	/// the next wave.
	/// </summary>
	public bool isNextGroup;



	/// <summary>
	/// Rebuilt on every poll: null when no eligible monster is inside the target box, otherwise the
	/// first one found in team order.
	/// </summary>
	public MonsterController targetM;



	//总管理

	private MonsterTeamContr _monsterTeamContr;


	/// <summary>
	/// Pools of returned monsters, one list per MonsterType value; GetMonsterPrefab takes from the
	/// front and ReturMonster appends to the back.
	/// </summary>
	private MontersList _monstersList = new MontersList();



	private int _monsterTypeInstParentIndex;


	private UnityEngine.Object[] _monCartEmitters;


	/// <summary>
	/// Indexed by the integer value of MonsterType, filled by SetAttackProperty and replaced with
	/// an empty array when an endless-mode level ends.
	/// </summary>
	private MonsterAttackProperty[] _monsterAttackProperties = new MonsterAttackProperty[26];






	//------------------------ 播放流程相关 ------------------------






	void Awake()
	{
		
		instance = this;
		
	}



	void Start () 
	{


		// GetMonster indexes this emitter array, so the prefabs must be loaded before any monster
		// is fetched.
		InitCartEmitsInst();




	}





	private void InitCartEmitsInst()
	{


		MonsterCartEmitterPrefab monsterCartEmitterPrefab = new MonsterCartEmitterPrefab();


		// One prefab is loaded per path in emitterPaths. The type of each emitPeropertys entry indexes into
		// this array.
		int pathCount = monsterCartEmitterPrefab.emitterPaths.Length;



		_monCartEmitters = new UnityEngine.Object[pathCount];



		for (int i = 0; i < pathCount; i++) 
		{

			// A slot holds null when no GameObject exists at its path.
			_monCartEmitters[i] = Resources.Load(monsterCartEmitterPrefab.emitterPaths[i],typeof(GameObject));


		}





	}




	//开始播放

	public void StartWork()
	{
		
		//开始刷怪
		
		StartCoroutine ("ContinueCreatMonsters");
		
	}	






	//------------------------ 播放流程相关 ------------------------







	//NOT XML
	//-------------------------------------------------------------	


	public GameObject GetMonster(MonsterType monsterType)
	{
		
		// The same integer indexes the attack-property array, so SetAttackProperty must already
		// have stored an entry for this type, because its emitter list is read below.
		int index = (int)monsterType;
		
		
		GameObject monster = GetMonsterPrefab (monsterType);



		MonsterController monsterController = monster.GetComponent<MonsterController>();


	
		// Every emitter prefab listed for this type is instantiated on each fetch, including
		// fetches from the pool. ReturMonster destroys them again.
		int emitterCount = _monsterAttackProperties [index].emitPeropertys.Count;
		
		
		GameObject emitterRoot;
		
		
		

		for (int i = 0; i < emitterCount; i++) 
		{
			
			emitterRoot = Instantiate(_monCartEmitters[_monsterAttackProperties[index].emitPeropertys[i].type] as GameObject,Vector3.zero,Quaternion.identity) as GameObject;



			// Emitters attach under the monster's planeEmit transform when one is assigned,
			// otherwise directly under the monster root.
			if(monsterController.planeEmit == null)
			{



				emitterRoot.transform.parent = monster.transform;


			}
			else
			{



				emitterRoot.transform.parent = monsterController.planeEmit;


			}

			
			// Reset after parenting so each emitter sits exactly at its parent's origin with unit
			// scale.
			emitterRoot.transform.localPosition = Vector3.zero;
			emitterRoot.transform.localScale = Vector3.one;



			
			// One emitter prefab can hold several MonsterCartEmitter components; each is
			// registered on the monster so ReturMonster can find and destroy it later.
			MonsterCartEmitter[] cartEmitters = emitterRoot.GetComponentsInChildren<MonsterCartEmitter>();


			
			
			foreach(MonsterCartEmitter mce in cartEmitters)
			{

				monsterController.monsterCartEmitters.Add(mce);

				// Only emitters whose tParentType is Monster get a back-reference to their monster.
				// Every emitter still receives the timing and bullet settings of the i-th entry.
				if(mce.tParentType == CartEmitParentType.Monster)
				{

					mce.monsterController = monsterController;


				}

				mce.delay = _monsterAttackProperties[index].emitPeropertys[i].delay;
				mce.speedRate = _monsterAttackProperties[index].emitPeropertys[i].speed;
				
				mce.roundTimeSpan = _monsterAttackProperties[index].emitPeropertys[i].roundTimeSpan;
				
				mce.cartCountOfRound = _monsterAttackProperties[index].emitPeropertys[i].cartCountOfRound;
				mce.cartTimeSpan = _monsterAttackProperties[index].emitPeropertys[i].cartTimeSpan;
				
				mce.cartsTrans = _monsterAttackProperties[index].emitPeropertys[i].cartsTrans;
				
				mce.speedProps = _monsterAttackProperties[index].emitPeropertys[i].speedProps;


				
			}
			
		}
		
		
		
		// The monster keeps a reference to the shared property object stored for its type.
		monsterController.attackProperty = _monsterAttackProperties[index];



		


		
		return monster;
		
		
		
	}



	

	public GameObject GetMonsterPrefab(MonsterType MonsterType)
	{
		


		GameObject monster = null;
		
		
		
		
		// A pooled monster of this type is reused before a new one is instantiated.
		if(_monstersList._monsters[(int)MonsterType].Count > 0)

		{
			

			
			// Taking index 0 and removing it makes the pool first-in, first-out: the monster
			// returned earliest is reused first.
			monster = _monstersList._monsters[(int)MonsterType][0];
			
			_monstersList._monsters[(int)MonsterType].RemoveAt(0);
			
			
			
			
			// ReturMonster deactivates every pooled monster, so reuse switches it back on.
			if(!monster.activeSelf)
			{
				
				monster.SetActive(true);
				
				
			}

			
		} 
		
		else
		{



			// A fresh path table is built for each instantiation; the instance is created at the
			// world origin with no parent.
			MonsterPrefab monsterPrefab = new MonsterPrefab();

			
			monster = Instantiate(Resources.Load(monsterPrefab._monstersPath[(int)MonsterType],typeof(GameObject)) as GameObject,Vector3.zero,Quaternion.identity) as GameObject;
			



		}
		
		
		
		
		
		
		return monster;
		
		
	}




	//归还怪物资源

	public void ReturMonster(GameObject gameObject,MonsterType tag)
	{


		// The monster moves under monstersParent and is parked at ConstManager.initPos before it
		// is hidden and pooled.
		gameObject.transform.parent = monstersParent;


		gameObject.transform.localPosition = ConstManager.initPos;


		// Boss types are not stopped; their emitters are destroyed in the branch below.
		if(tag != MonsterType.BossLvBu 
		   && tag != MonsterType.BossDongzhuo 
		   && tag != MonsterType.BossDiaoChan
		   && tag != MonsterType.BossZhangjiao
		   && tag != MonsterType.BossCaiWenji
		   && tag != MonsterType.BossYuanShao
		   && tag != MonsterType.BossSunShangxiang
		   )
		{


			//清理子弹

			MonsterController monsterController = gameObject.GetComponent<MonsterController>();
			
			
			// Entries are taken from the front until the list is empty, so the monster carries no
			// emitter references into the pool.
			while(monsterController.monsterCartEmitters.Count > 0)
			{
				
				
				
				MonsterCartEmitter monsterCartEmitter = monsterController.monsterCartEmitters[0];

				monsterController.monsterCartEmitters.RemoveAt(0);
				
				
				// Unity's bool conversion is false for emitters whose objects are already
				// destroyed, so those are only dropped from the list.
				if(monsterCartEmitter)
				{
					
					Destroy(monsterCartEmitter.transform.parent.gameObject);
					
				}
				
				
				
			}

			monsterController.StopAttack();

			
		}
		else
		{
			// A boss fetched again from the pool fires only the emitters GetMonster adds then.
			foreach(MonsterCartEmitter monsterCartEmitter in gameObject.GetComponent<MonsterController>().monsterCartEmitters)
			{
				if(monsterCartEmitter)
				{
					Destroy(monsterCartEmitter.transform.parent.gameObject);
				}
			}
			// Clearing after the loop leaves the list empty, as in the other branch, so the next
			// GetMonster call starts with only the emitters it adds.
			gameObject.GetComponent<MonsterController>().monsterCartEmitters.Clear();
		
			gameObject.SetActive(false);
			
			
		}




		gameObject.SetActive(false);
		

		// The pool slot comes from tag, so tag must be the type the monster was fetched as; any
		// other type would place it in that type's pool.
		_monstersList._monsters[(int)tag].Add(gameObject);



		
	}


	//-------------------------------------------------------------	















	//----------------XML DATA-----------------------------


	public void SetAttackProperty(MonsterAttackProperty monsterAttackProperty)
	{
		
		
		// A later property for the same MonsterType replaces the earlier one, while monsters
		// already fetched keep the object they were given.
		_monsterAttackProperties [(int)monsterAttackProperty.monsterType] = monsterAttackProperty;
		
	}
	
	
	//----------------XML DATA-----------------------------





	private void GetteamCont()
	{

		// An empty team controller, one with no child objects, is reused; the first empty one in
		// list order is chosen.
		_monsterTeamContr = null;
		
		
		foreach(MonsterTeamContr mct in teamControls)
		{
			
			// Every empty controller, chosen or not, is stopped and has its iTween component
			// removed.
			if(mct.transform.childCount == 0)
			{

				if(_monsterTeamContr == null)
				{
					_monsterTeamContr = mct;
				}


				mct.StopMove();


				Destroy(mct.GetComponent<iTween>());
				
			}
			
		}
		
		
		// When no controller is empty, a new one is made from the MonsterTeam resource under this
		// manager and added to teamControls so later waves can reuse it.
		if(_monsterTeamContr == null)
		{
			

			GameObject result = Instantiate(Resources.Load("Other/MonsterTeam",typeof(GameObject)) as GameObject,Vector3.zero,Quaternion.identity) as GameObject;		
			
			result.transform.parent = transform;
			result.transform.localRotation = Quaternion.identity;
			result.transform.localScale = Vector3.one;
			
			
			_monsterTeamContr = result.GetComponent<MonsterTeamContr>();
			
			
			teamControls.Add(_monsterTeamContr);
			
			
		}



		
	}

	
	/// <summary>
	/// Spawns one wave's teams in order: each team gets a free controller, its monsters and its
	/// path steps, then starts moving before the next team's turn.
	/// </summary>
	IEnumerator CreatMonsters(MonsterGroup monsterGroup) 
	{
		
		foreach(MonsterTeam mt in monsterGroup._monsterTeams)
		{

			GetteamCont();
			

			_monsterTeamContr.ResetTeam();
			

			foreach(MonsterProperty mp in mt._monsterPropertys)
			{
				

				
				// The monster arrives from the pool or as a new instance with emitters already
				// attached.
				GameObject go = GetMonster(mp._monsterType);
				
				
				
				go.transform.localPosition = mp._startPosition;
				go.transform.localRotation = Quaternion.identity;
				

				go.transform.localScale = ConstManager.monsterScale;
				
				
				go.transform.parent = _monsterTeamContr.transform;



				MonsterController monsterController = go.GetComponent<MonsterController>();
				
				
				// Health comes from the wave data, overwriting whatever value a pooled monster
				// still held.
				monsterController.currentHP = mp._healthPoint;
				
				monsterController.InitMonster();




				_monsterTeamContr.monsterControllers.Add(monsterController);



				// Bullets are shown through the first registered emitter only, so the type's
				// attack property needs at least one emitter entry.
				monsterController.monsterCartEmitters[0].ShowCarts();
				

				
			}
			
			
			MonsterMovingProperty[] monsterMovingPropertys = mt.teamMovePath.ToArray();
			
			
			
			
			
			int stepCount = monsterMovingPropertys.Length;
			
			
			for(int i = 0 ;i < stepCount ;i++)
			{
				
				// Steps are appended in the team's path order before StartPath is called.
				_monsterTeamContr.monsterMovingPropertys.Add(monsterMovingPropertys[i]);


				
			}
			
			
			
			_monsterTeamContr.StartPath();


			// Only the x component of _moveSpeed is read, as the delay before the next team; for
			// example, (2, 0, 0) spawns the next team two seconds later.
			yield return new WaitForSeconds(mt._moveSpeed.x);

		}
		
		



	}



	
	/// <summary>
	/// Runs waves until the level's last one is cleared, then ends the story show or moves endless
	/// mode on to the next level.
	/// </summary>
	IEnumerator ContinueCreatMonsters()
	{

		while(true)
		{



			//一波

			StartCoroutine("CreatMonsters", SceneManager.instance.GetMonsterGroup(SceneManager.instance.GetGroupFormList(currentGroup)) );


			// StartCoroutine runs CreatMonsters up to its first yield, so the wave's first team is
			// already parented under a controller when polling begins.
			isShow = false;

			


			while(isShow == false && isNextGroup == false)
			{

				// Each poll assumes the wave is cleared and lets any team with child objects prove
				// otherwise.
				isShow = true;


				//判读怪物位置
				
				bool isTop = false;
			
				
				targetM = null;
				
				
				// Teams are scanned in list order; once a target is found, the check at the top of
				// the loop ends the scan at the next team, so targetM is the first eligible
				// monster.
				foreach(MonsterTeamContr mtc in teamControls)
				{
					
					//判断所有team的位置，是否有返回true
					
					if(isShow == false && isTop == true)
					{
						break;
					}
					
					
					// isShow stays true only if every team checked so far has no child objects.
					isShow = isShow && mtc.transform.childCount <= 0;
					
					
					
					if(mtc.transform.childCount > 0)
					{
						MonsterController[] monsterControllers = mtc.GetComponentsInChildren<MonsterController>();
						
						for(int i = 0; i < monsterControllers.Length; i++)
						{
							

							MonsterController monsterController = monsterControllers[i];
							

							// Type Five is never picked as a target. A candidate must lie strictly
							// below unitMaxY, above unitMinY, and strictly between
							// rangeMin and rangeMax.
							if(monsterController.attackProperty.monsterType != MonsterType.Five)
							{

								if(monsterController.transform.position.y < ConstManager.unitMaxY)
								{
									
									
									if(monsterController.transform.position.y > ConstManager.unitMinY)
									{
										

										
										if(monsterController.transform.position.x > ConstManager.rangeMin)
										{
											
											if(monsterController.transform.position.x < ConstManager.rangeMax)
											{
												
												
												isTop = true;
												
												
												targetM = monsterController.GetComponent<MonsterController>();
												
												break;

												
											}
											
										}
									}
									
								}

							}
							
							
						}
						
					}
					
					
				}
				
				

				
				// While the wave is still on screen and no skip was requested, the loop waits half
				// a second before polling again; otherwise it exits at once.
				if(isShow == false && isNextGroup == false)
				{
					
					
					yield return new WaitForSeconds(0.5f);
					
				}

			}
			
			
			
			// Cleared here so that a skip request applies to one wave only.
			isNextGroup = false;
			
			
			
			
			

			currentGroup ++;
			

		



			// Example: with totalGroup 3, waves 1, 2 and 3 run; after the third, currentGroup
			// becomes 4 and the level-end branch is taken.
			if(currentGroup <= totalGroup)
			{
				
				yield return 0;
				
			}
			else
			{
				
				if(LGameState.State == GameState.StoryMode)
				{


					// The player stays invincible through the three-second pause before EndShow is
					// sent; with DontRequireReceiver, the call does not fail when nothing handles
					// EndShow.
					Controller.Instance.isInvincible = true;


					yield return new WaitForSeconds(3.0f);

					Controller.Instance.SendMessage("EndShow", SendMessageOptions.DontRequireReceiver);

					ObstaclesManager.instance.StopWork();

					StopCoroutine("ContinueCreatMonsters");

					yield return 0;

				}
				else
				{


					ObstaclesManager.instance.StopWork();





					
					// Example: iLevel going from 5 to 6 waits three seconds because 6 is a
					// multiple of 3, while going from 6 to 7 waits one second.
					SceneManager.instance.iLevel ++;
					
					
					
						
						// Levels up to 90 continue; reaching 91 ends the endless run with a
						// victory instead.
						if(SceneManager.instance.iLevel <= 90)
						{
							
							if(SceneManager.instance.iLevel % 3 == 0)
							{
								yield return new WaitForSeconds(3.0f);
							}
							else
							{
								yield return new WaitForSeconds(1.0f);
							}
							
							
							//为下波生成

							currentGroup = 1;


							//boss相关
							_monsterAttackProperties = new MonsterAttackProperty[26];



							// The attack-property array was just replaced, so the next level's
							// properties must be supplied again through SetAttackProperty before
							// GetMonster reads them.
							SceneManager.instance.ReadyEndLBattle(SceneManager.instance.iLevel);
							
						}
						else
						{
							
							UIBattleManager.instance.EndLessVictory();
							
						}
						

					// Ends this coroutine; another run of waves needs StartWork to be called
					// again.
					yield break;
					
				}

			}
			
			
		}


		
	}


	


	
}













/// <summary>
/// Monster pool holding one list per MonsterType value.
/// </summary>
public class MontersList
{
	
	
	//怪物对象池

	public List<GameObject>[] _monsters = new List<GameObject>[26];



	public MontersList()
	{


	
			
		// Every slot gets its own empty list, so GetMonsterPrefab can read Count without a null
		// check.
		for(int i = 0 ; i < _monsters.Length; i++)
		{
				
			List<GameObject> temp = new List<GameObject>();
				
			_monsters[i] = temp;
	
		}
			
			


	}
	
	
	
}







//怪物预设

public class MonsterPrefab
{

	//怪物资源路径
	public readonly string[] _monstersPath = new string[26];






	/// <summary>
	/// Maps each MonsterType value to its Resources path; GetMonsterPrefab builds a new table
	/// whenever it must instantiate.
	/// </summary>
	public MonsterPrefab()
	{

		_monstersPath [(int)MonsterType.One]	= "Monsters/Monster01";
		_monstersPath [(int)MonsterType.Two]	= "Monsters/Monster02";
		_monstersPath [(int)MonsterType.Three]	= "Monsters/Monster03";
		_monstersPath [(int)MonsterType.Four]	= "Monsters/Monster04";
		
		_monstersPath [(int)MonsterType.Five]	= "Monsters/Monster05";
		_monstersPath [(int)MonsterType.Six]	= "Monsters/Monster06";
		_monstersPath [(int)MonsterType.Seven]	= "Monsters/Monster07";
		_monstersPath [(int)MonsterType.Eight]	= "Monsters/Monster08";

		_monstersPath [(int)MonsterType.Nine]	= "Monsters/Monster09";
		_monstersPath [(int)MonsterType.Ten]	= "Monsters/Monster10";
		_monstersPath [(int)MonsterType.Eleven] = "Monsters/Monster11";
		_monstersPath [(int)MonsterType.Twelve] = "Monsters/Monster12";

		_monstersPath [(int)MonsterType.Thirteen] = "Monsters/Monster13";
		_monstersPath [(int)MonsterType.Forteen] = "Monsters/Monster14";
		_monstersPath [(int)MonsterType.Fiften] = "Monsters/Monster15";
		_monstersPath [(int)MonsterType.BossLvBu] = "Monsters/Boss_LvBu1";

		_monstersPath [(int)MonsterType.Sixten] = "Monsters/Monster16";
		_monstersPath [(int)MonsterType.BossZhangjiao] = "Monsters/Boss_Zhangjiao";
		_monstersPath [(int)MonsterType.BossDongzhuo] = "Monsters/Boss_Dongzhuo";
		_monstersPath [(int)MonsterType.BossDiaoChan] = "Monsters/Boss_DiaoChan";

		_monstersPath [(int)MonsterType.Seventeen] = "Monsters/Monster17";
		_monstersPath [(int)MonsterType.Eighteen] = "Monsters/Monster18";
		_monstersPath [(int)MonsterType.Ninghteen] = "Monsters/Monster19";
		_monstersPath [(int)MonsterType.BossCaiWenji] = "Monsters/Boss_CaiWenji";

		_monstersPath [(int)MonsterType.BossYuanShao] = "Monsters/Boss_YuanShao";
		_monstersPath [(int)MonsterType.BossSunShangxiang] = "Monsters/Boss_SunShangxiang";



	}

	
}






/// <summary>
/// One wave: the teams that CreatMonsters spawns in list order.
/// </summary>
public class MonsterGroup
{
	
	//一小波怪兽
	public List<MonsterTeam> _monsterTeams;
	
	
	public MonsterGroup()
	{
		
		_monsterTeams = new List<MonsterTeam>();
		
	}
	
	
}


//怪物集合对象，目前一次播放一个

public class MonsterTeam
{
	
	//怪物集合类型
	
	public TeamType _teamType;
	
	
	//集合运动类型
	
	public ITweenType _iTweenType;
	
	
	//集合怪物出现位置
	public Vector3 _centerPosition;
	
	//怪物移动速度
	public Vector3 _moveSpeed;
	
	
	//集合内怪兽信息
	public List<MonsterProperty> _monsterPropertys;
	
	
	//集合移动路径:绝对路径
	
	public List<MonsterMovingProperty> teamMovePath;
	
	
	/// <summary>
	/// The zero default for _moveSpeed means the following team is spawned after a zero-second wait
	/// unless the data sets it.
	/// </summary>
	public MonsterTeam()
	{
		
		
		
		_teamType = TeamType.Monster;
		
		_iTweenType = ITweenType.Move;
		
		
		_centerPosition = Vector3.zero;
		
		_moveSpeed = Vector3.zero;;
		
		
		
		
		_monsterPropertys = new List<MonsterProperty>();
		
		teamMovePath = new List<MonsterMovingProperty>();
		
	}
	
	
}






/// <summary>
/// Spawn data for one monster in a team; CreatMonsters reads its type, start position and health.
/// </summary>
public class MonsterProperty
{
	
	//怪物类型
	
	public MonsterType _monsterType;



	
	//怪物移动速度乘数
	public int _speed;
	
	//怪物体力

	public int _healthPoint;


	//怪物初始位置
	public Vector3 _startPosition;
	




	public Vector3 _startRotation;





	public MonsterProperty()
	{

		
	}


	//根据怪物类型给怪物赋值初始属性
	//参数：怪物


	public MonsterProperty(MonsterType monsterType)
	{


		switch(monsterType)
		{
			
				
		
				
			case MonsterType.One:


				_monsterType = monsterType;

				_speed = 1;
				_healthPoint = 10;
				_startPosition = Vector3.zero;
				_startRotation = Vector3.zero;
				break;

			
	

		}

	}



	
}



//怪物属性对象结构

public class MonsterAttackProperty
{

	//怪物类型

	public MonsterType monsterType;



	//发射物属性

	public int _shootProperty;



	//发射物数量

	public int _shootCount;



	//属性攻击间隔时间

	public int _propertyAttackInterval;


	//属性集合

	public List<PropProperty> propPropertys;


	//弹幕集

	public List<MonCartEPerproty> emitPeropertys;

	public int attackSpace;
	public int attack;
	public int RangeDamage;
	public int MeleeDamage;



	/// <summary>
	/// Lists start empty, so a property with no emitter entries leads GetMonster to attach no
	/// emitters.
	/// </summary>
	public MonsterAttackProperty()
	{

		monsterType = MonsterType.One;

		_shootProperty = 0;

		_shootCount = 0;

		_propertyAttackInterval = 0;

		propPropertys = new List<PropProperty>();

		emitPeropertys = new List<MonCartEPerproty>();


	}


}






//怪物运动对象

public class MonsterMovingProperty
{

	//怪物集合移动路径:绝对路径
	
	public Vector3[] _movingPath;



	//旋转属性

	public Dictionary<string, string> data;



	//怪物集合路径停留时间：秒



	private float _movingPathStopValue;






	//怪物集合移动类型



	private string _movingType;







	//怪物集合移动旋转修正



	private float _movingSpeed;





	/// <summary>
	/// _movingPath is not set here and stays null until the caller assigns it.
	/// </summary>
	public MonsterMovingProperty()
		
	{

		_movingPathStopValue = 0.0f;

		_movingType = string.Empty;

		_movingSpeed = 0.0f;

		data = new Dictionary<string, string> ();
		
	}

	/// <summary>
	/// These properties read and write their private fields directly, without validation.
	/// </summary>
	public float movingPathStopValue
	{
		
		get 
		{
			
			return _movingPathStopValue;
			
			
		}
		
		set
		{
			
			
			_movingPathStopValue = value;
			
			
			
		}
		
		
	}

	public string movingType
	{
		
		get 
		{
			
			return _movingType;
			
			
		}
		
		set
		{
			
			
			_movingType = value;
			
			
			
		}
		
		
	}

	public float movingSpeed
	{
		
		get 
		{
			
			return _movingSpeed;
			
			
		}
		
		set
		{
			
			
			_movingSpeed = value;
			
			
			
		}
		
		
	}






}
