/*
 * Keeps pools of inactive cart GameObjects parented under this object and hands them out by
 * CartType, with Instance set in Awake as the shared access point. The InitLoad coroutine fills
 * the pools for the current player's hero, plus 40 shared monster carts, then sets isLoaded after
 * one frame. GetCart takes the front item of a pool, or instantiates a new one when the pool is
 * empty. All monster types share pool 0 and are dressed with a sprite, scale and collider from
 * CartsList. The Retur methods park an object at ConstManager.initPos2 and append it to a pool for
 * later reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 车头容器
/// </summary>
public class CartsManager : MonoBehaviour
{

	//静态引用方式实现车头资源统一管理
	public static CartsManager Instance;
	//预加载判断
	public bool isLoaded;// load over = true
	// 车头列表
	private CartsList cartsList = new CartsList();
	//effect
	public List<GameObject> cartEffects = new List<GameObject>();

	public CartsManager () {}
	
	void Awake ()
	{
		// A later CartsManager's Awake overwrites this, so the last one to wake is the one others
		// reach.
		Instance = this;
	}
	
	void Start ()
	{
	}

	IEnumerator InitLoad ()
	{
		// Stays false for the whole of InitLoad, including the frame it waits at the end.
		isLoaded = false;
		int num = 0;

		// The counts added per player are: Zhaoyun 26+26+75 = 127, Zhangfei 10+6+6+6+10 = 38,
		// Machao 5+6+5+6+6 = 28, Guanyu 10, Huangzhong 6+10+25 = 41. Each block loads from the
		// path and fills the pool with the same index.
		switch (SceneManager.instance.tPlayerInfo.player) 
		{
			case Player.Zhaoyun:
				num = 26;
				for(int i = 0;i < num; i++)
				{
					// Parenting comes before setting localPosition, so initPos2 is taken relative
					// to this manager. SetActive(false) keeps the pooled copy hidden until it is
					// handed out.
					GameObject objtex = Instantiate (Resources.Load (cartsList.cartPaths[32] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					objtex.transform.parent = transform;
					objtex.transform.localPosition = ConstManager.initPos2;
					objtex.SetActive (false);
					cartsList.cartPools[32].Add(objtex);
				}
				for(int i = 0;i < num; i++)
				{
					GameObject obj1 = Instantiate (Resources.Load (cartsList.cartPaths[33] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj1.transform.parent = transform;
					obj1.transform.localPosition = ConstManager.initPos2;
					obj1.SetActive (false);
					cartsList.cartPools[33].Add(obj1);
				}
				num = 75;
				for(int i = 0;i < num; i++)
				{
					GameObject obj10 = Instantiate (Resources.Load (cartsList.cartPaths[37] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj10.transform.parent = transform;
					obj10.transform.localPosition = ConstManager.initPos2;
					obj10.SetActive (false);
					cartsList.cartPools[37].Add(obj10);
				}
				break;
			case Player.Zhangfei:

				//普攻1
				num = 10;
				for(int i = 0;i < num; i++)
				{
					GameObject obj10 = Instantiate (Resources.Load (cartsList.cartPaths[20] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj10.transform.parent = transform;
					obj10.transform.localPosition = ConstManager.initPos2;
					obj10.SetActive (false);
					cartsList.cartPools[20].Add(obj10);
				}
				//普攻2
				num = 6;
				for(int i = 0;i < num; i++)
				{
					GameObject obj11 = Instantiate (Resources.Load (cartsList.cartPaths[21] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj11.transform.parent = transform;
					obj11.transform.localPosition = ConstManager.initPos2;
					obj11.SetActive (false);
					cartsList.cartPools[21].Add(obj11);
				}
				//普攻3
				num = 6;
				for(int i = 0;i < num; i++)
				{
					GameObject obj12 = Instantiate (Resources.Load (cartsList.cartPaths[22] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj12.transform.parent = transform;
					obj12.transform.localPosition = ConstManager.initPos2;
					obj12.SetActive (false);
					cartsList.cartPools[22].Add(obj12);
				}
				//普攻4
				num = 6;
				for(int i = 0;i < num; i++)
				{
					GameObject obj13 = Instantiate (Resources.Load (cartsList.cartPaths[23] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj13.transform.parent = transform;
					obj13.transform.localPosition = ConstManager.initPos2;
					obj13.SetActive (false);
					cartsList.cartPools[23].Add(obj13);
				}
				//北斗
				num = 10;
				for(int i = 0;i < num; i++)
				{
					GameObject obj14 = Instantiate (Resources.Load (cartsList.cartPaths[36] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj14.transform.parent = transform;
					obj14.transform.localPosition = ConstManager.initPos2;
					obj14.SetActive (false);
					cartsList.cartPools[36].Add(obj14);
				}
				break;
			case Player.Machao:
				
				//普攻1
				num = 5;
				for(int i = 0;i < num; i++)
				{
					GameObject obj20 = Instantiate (Resources.Load (cartsList.cartPaths[29] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj20.transform.parent = transform;
					obj20.transform.localPosition = ConstManager.initPos2;
					obj20.SetActive (false);
					cartsList.cartPools[29].Add(obj20);
				}
				//普攻2
				num = 6;
				for(int i = 0;i < num; i++)
				{
					GameObject obj21 = Instantiate (Resources.Load (cartsList.cartPaths[30] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj21.transform.parent = transform;
					obj21.transform.localPosition = ConstManager.initPos2;
					obj21.SetActive (false);
					cartsList.cartPools[30].Add(obj21);
				}
				//普攻3
				num = 5;
				for(int i = 0;i < num; i++)
				{
					GameObject obj22 = Instantiate (Resources.Load (cartsList.cartPaths[31] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj22.transform.parent = transform;
					obj22.transform.localPosition = ConstManager.initPos2;
					obj22.SetActive (false);
					cartsList.cartPools[31].Add(obj22);
				}
				//西凉铁骑1
				num = 6;
				for(int i = 0;i < num; i++)
				{
					GameObject obj23 = Instantiate (Resources.Load (cartsList.cartPaths[34] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj23.transform.parent = transform;
					obj23.transform.localPosition = ConstManager.initPos2;
					obj23.SetActive (false);
					cartsList.cartPools[34].Add(obj23);
				}
				//西凉铁骑2
				num = 6;
				for(int i = 0;i < num; i++)
				{
					GameObject obj24 = Instantiate (Resources.Load (cartsList.cartPaths[35] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj24.transform.parent = transform;
					obj24.transform.localPosition = ConstManager.initPos2;
					obj24.SetActive (false);
					cartsList.cartPools[35].Add(obj24);
				}
				break;
			case Player.Guanyu:

				//武神显灵
				num = 10;
				for(int i = 0;i < num; i++)
				{
					GameObject obj40 = Instantiate (Resources.Load (cartsList.cartPaths[49] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj40.transform.parent = transform;
					obj40.transform.localPosition = ConstManager.initPos2;
					obj40.SetActive (false);
					cartsList.cartPools[49].Add(obj40);
				}

				break;
			case Player.Huangzhong:
				
				//沉着冷静
				num = 6;
				for(int i = 0;i < num; i++)
				{
					GameObject obj46 = Instantiate (Resources.Load (cartsList.cartPaths[46] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj46.transform.parent = transform;
					obj46.transform.localPosition = ConstManager.initPos2;
					obj46.SetActive (false);
					cartsList.cartPools[46].Add(obj46);
				}
				//箭雨狂射
				num = 10;
				for(int i = 0;i < num; i++)
				{
					GameObject obj47 = Instantiate (Resources.Load (cartsList.cartPaths[47] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj47.transform.parent = transform;
					obj47.transform.localPosition = ConstManager.initPos2;
					obj47.SetActive (false);
					cartsList.cartPools[47].Add(obj47);
				}
				//十二箭
				num = 25;
				for(int i = 0;i < num; i++)
				{
					GameObject obj48 = Instantiate (Resources.Load (cartsList.cartPaths[48] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					obj48.transform.parent = transform;
					obj48.transform.localPosition = ConstManager.initPos2;
					obj48.SetActive (false);
					cartsList.cartPools[48].Add(obj48);
				}
				break;
			// Any other player value preloads no hero carts, but the shared monster pool below is
			// still filled.
			default:
				break;
		}
		//普通敌人车头
		num = 40;
		// Pool 0 serves every monster type that GetCart routes there. Once all 40 are out at once,
		// GetCart starts instantiating extra copies.
		for(int i = 0;i < num; i++)
		{
			GameObject obj2 = Instantiate (Resources.Load (cartsList.cartPaths[0] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			obj2.transform.parent = transform;
			obj2.transform.localPosition = ConstManager.initPos2;
			obj2.SetActive (false);
			cartsList.cartPools[0].Add(obj2);
		}

		// All instantiation above runs synchronously in the coroutine's first step. Waiting one
		// frame means isLoaded turns true only on the following frame.
		yield return 0;

		isLoaded = true;
	}
	
	//获得车头通过类型
	public GameObject GetCart (CartType type)
	{
		GameObject obj;
		// The listed monster types share the path-0 prefab and pool 0, and differ only by the
		// sprite, scale and collider written after the fetch, indexed by the type's own int value.
		// For example, a type whose value is 51 gets sprite NewCart_24 at scale 0.2 and a 0.4 by
		// 0.08 collider.
		switch (type) 
		{
		case CartType.MonsNewCart_1:
		case CartType.MonsNewCart_2:
		case CartType.MonsNewCart_3:
		case CartType.MonsNewCart_4:
		case CartType.MonsNewCart_5:
		case CartType.MonsNewCart_6:
		case CartType.MonsNewCart_7:
		case CartType.MonsNewCart_8:
		case CartType.MonsNewCart_9:
		case CartType.MonsNormal:
		case CartType.MonsterFire:
		case CartType.MonsNormal1:
		case CartType.MonsNormal2:
		case CartType.MonsNormal3:
		case CartType.MonsNormal4:
		case CartType.Tower:
			// Objects are taken from the front of the list. When the pool is empty a new instance
			// is created and parented. It is not moved to ConstManager.initPos2, and its active state
			// is whatever the prefab has.
			if (cartsList.cartPools[0].Count > 0) 
			{
				obj = cartsList.cartPools[0][0];
				cartsList.cartPools[0].RemoveAt(0);
			} 
			else 
			{
				obj = Instantiate (Resources.Load (cartsList.cartPaths[0] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				obj.transform.parent = transform;
			}
			// The prefab must carry a MonsterCartSimple and a BoxCollider. All three properties
			// are overwritten on every fetch, so a reused instance shows the type now requested.
			MonsterCartSimple monSimple = obj.GetComponent<MonsterCartSimple>();
			monSimple.cartSprite.SetSprite(cartsList.spriteNames[(int)type]);
			monSimple.cartSprite.scale = cartsList.spriteScales[(int)type];
			monSimple.GetComponent<BoxCollider>().size = cartsList.colliderSizes[(int)type];
			break;
		default:
			// Every other type uses the pool and path at its own int value, which must lie in 0 to
			// 54. A pooled object comes back still inactive and at initPos2.
			if (cartsList.cartPools[(int)type].Count > 0) 
			{
				obj = cartsList.cartPools[(int)type][0];
				cartsList.cartPools[(int)type].RemoveAt(0);
			} 
			else 
			{
				obj = Instantiate (Resources.Load (cartsList.cartPaths[(int)type] , typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				obj.transform.parent = transform;
			}
			break;
		}
		return obj;
	}

	//回收车头
	public void ReturCartridge (GameObject Pobj, CartType type)
	{
		// The object is parked and deactivated first, then filed by the same mapping as GetCart,
		// so monster types go back to pool 0. Nothing stops the same object from being added
		// twice, which leaves two entries for it in the pool.
		Pobj.transform.localPosition = ConstManager.initPos2;
		Pobj.SetActive (false);
		switch (type) 
		{
		case CartType.MonsNewCart_1:
		case CartType.MonsNewCart_2:
		case CartType.MonsNewCart_3:
		case CartType.MonsNewCart_4:
		case CartType.MonsNewCart_5:
		case CartType.MonsNewCart_6:
		case CartType.MonsNewCart_7:
		case CartType.MonsNewCart_8:
		case CartType.MonsNewCart_9:
		case CartType.MonsNormal:
		case CartType.MonsterFire:
		case CartType.MonsNormal1:
		case CartType.MonsNormal2:
		case CartType.MonsNormal3:
		case CartType.MonsNormal4:
		case CartType.Tower:
			cartsList.cartPools[0].Add(Pobj);
			break;
		default:
			cartsList.cartPools[(int)type].Add(Pobj);
			break;
		}
	}
	
	public void ReturPlayerCarts (GameObject Pobj, CartType cartType)
	{
		// The object is reparented first so that initPos2 is relative to this manager, and its
		// Rigidbody is put to sleep. Unlike ReturCartridge, this does not deactivate it, and it
		// files even monster types under their own index rather than pool 0.
		Pobj.transform.parent = transform;
		Pobj.transform.localPosition = ConstManager.initPos2;
		Pobj.rigidbody.Sleep();
		cartsList.cartPools[(int)cartType].Add(Pobj);
	}

	// 对象回收还给对象池 
	public void ReturMonterCarts(GameObject Mobj , CartType type)
	{
		// This takes the same steps as ReturPlayerCarts: reparent, park, sleep the Rigidbody, then
		// append to the pool at the type's own index, with the object left active.
		Mobj.transform.parent = transform;
		Mobj.transform.localPosition = ConstManager.initPos2;
		Mobj.rigidbody.Sleep();
		cartsList.cartPools[(int)type].Add(Mobj);
	}
}
