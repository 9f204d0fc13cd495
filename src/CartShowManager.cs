/*
 * Pools the display models ("carts") used in menus, keeping one list per CartShowType. GetCart
 * reuses the oldest pooled object of the requested type. Otherwise it instantiates a prefab from
 * Resources under "Carts/", parenting partner types to cartsPartner and the rest to cartsPlayer.
 * ReturCartridge hides the object and appends it to its type's list. The static instance is only
 * set in Awake, so callers must not reach the manager before that.
 */
using UnityEngine;

public class CartShowManager : MonoBehaviour {
	
	/// <summary>
	/// Set by Awake to the last instance that woke; it is never cleared here.
	/// </summary>
	public static CartShowManager instance;
	
	public Transform cartsPlayer;
	public Transform cartsPartner;
	/// <summary>
	/// Holds the pooled objects; each list is indexed by the numeric value of a CartShowType.
	/// </summary>
	private CartShowList cartsShowQue = new CartShowList();
	
	void Awake(){
		instance = this;
	}
	
	public GameObject GetCart(CartShowType type){ // 取出一个战灵
		GameObject cart;
		// Reuse is first-in, first-out: the object at index 0 was returned earliest, and
		// RemoveAt(0) shifts the rest down.
		if(cartsShowQue.queue[(int)type].Count > 0){
			// A reused object comes back exactly as ReturCartridge left it: inactive, at
			// ConstManager.initPos and at zero scale. The caller has to activate and scale it
			// again.
			cart = cartsShowQue.queue[(int)type][0];
			cartsShowQue.queue[(int)type].RemoveAt(0);
			
		}else{
			// Each case loads a differently named prefab; only the parent differs between groups.
			switch(type){
				case CartShowType.PlayerZF:
					// The prefab is instantiated at the world origin with no rotation and then
					// reparented. Setting transform.parent keeps the world position, so the local
					// position depends on where cartsPlayer sits.
					cart = (Instantiate(Resources.Load("Carts/Cart_PlayerZFShow",typeof(GameObject)),Vector3.zero,Quaternion.identity)) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_ZF_1:
					cart = Instantiate(Resources.Load("Carts/Show_P_ZF_1",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_ZF_2:
					cart = Instantiate(Resources.Load("Carts/Show_P_ZF_2",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_ZF_3:
					cart = Instantiate(Resources.Load("Carts/Show_P_ZF_3",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_ZF_4:
					cart = Instantiate(Resources.Load("Carts/Show_P_ZF_4",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_ZF_5:
					cart = Instantiate(Resources.Load("Carts/Show_P_ZF_5",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				// The three Partner types are the only ones placed under cartsPartner.
				case CartShowType.PartnerTwo:
					cart = Instantiate(Resources.Load("Carts/PartnerTwoShow",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPartner;
					break;
				case CartShowType.PartnerThree:
					cart = Instantiate(Resources.Load("Carts/PartnerThreeShow",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPartner;
					break;
				case CartShowType.PartnerFour:
					cart = Instantiate(Resources.Load("Carts/PartnerFourShow",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPartner;
					break;
				case CartShowType.P_MC_1:
					cart = Instantiate(Resources.Load("Carts/Show_P_MC_1",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_MC_2:
					cart = Instantiate(Resources.Load("Carts/Show_P_MC_2",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_MC_3:
					cart = Instantiate(Resources.Load("Carts/Show_P_MC_3",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_MC_4:
					cart = Instantiate(Resources.Load("Carts/Show_P_MC_4",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_MC_5:
					cart = Instantiate(Resources.Load("Carts/Show_P_MC_5",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_ZY_1:
					cart = Instantiate(Resources.Load("Carts/Show_P_ZY_1",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_ZY_2:
					cart = Instantiate(Resources.Load("Carts/Show_P_ZY_2",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_ZY_3:
					cart = Instantiate(Resources.Load("Carts/Show_P_ZY_3",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_HZ_1:
					cart = Instantiate(Resources.Load("Carts/Show_P_HZ_1",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_HZ_2:
					cart = Instantiate(Resources.Load("Carts/Show_P_HZ_2",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				case CartShowType.P_HZ_3:
					cart = Instantiate(Resources.Load("Carts/Show_P_HZ_3",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
				default:
					// A type without its own case falls back to the Cart_PlayerZFShow prefab.
					cart = (Instantiate(Resources.Load("Carts/Cart_PlayerZFShow",typeof(GameObject)),Vector3.zero,Quaternion.identity)) as GameObject;
					cart.transform.parent = cartsPlayer;
					break;
			}
		}
		// The object carries no record of its type, so the caller must pass the same CartShowType
		// to ReturCartridge to put it back in the right list.
		return cart;
	}
	
	public void ReturCartridge(GameObject cart,CartShowType _cartShowType){ // 归还战灵
		// Hidden, moved to ConstManager.initPos and scaled to zero, so the model cannot be seen while it waits
		// in the pool.
		cart.SetActive(false);
		cart.transform.localPosition = ConstManager.initPos;
		cart.transform.localScale = Vector3.zero;
		// Appended at the end, behind older objects. Nothing checks for duplicates, so returning
		// the same object twice puts it in the list twice and GetCart can hand it out twice.
		cartsShowQue.queue[(int)_cartShowType].Add(cart);
	}
}

/// <summary>
/// Backing store for the pool: an array of lists, one slot per CartShowType value.
/// </summary>
public class CartShowList{
	/// <summary>
	/// The array has 21 slots. Only the slots filled by the constructor hold a list; any other slot
	/// stays null.
	/// </summary>
	public System.Collections.Generic.List<GameObject>[] queue = new System.Collections.Generic.List<GameObject>[21];
	/// <summary>
	/// tList is reassigned to a new list before every store, so no two types share a list.
	/// </summary>
	public CartShowList(){
		System.Collections.Generic.List<GameObject> tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.PlayerZF] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_ZF_1] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_ZF_2] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_ZF_3] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_ZF_4] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_ZF_5] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.PartnerTwo] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.PartnerThree] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.PartnerFour] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_MC_1] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_MC_2] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_MC_3] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_MC_4] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_MC_5] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_ZY_1] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_ZY_2] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_ZY_3] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_HZ_1] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_HZ_2] = tList;
		
		tList = new System.Collections.Generic.List<GameObject>();
		queue[(int)CartShowType.P_HZ_3] = tList;
	}
}
