/*
 * Holds prefab path strings for the cart emitters, looked up as
 * allPlayerPre[player].weapons[weapon].weaponPrefab[colour]. PlayerResources builds a fixed table
 * of five players, each with three weapon slots of three colour paths. Inside each player, all
 * three weapon slots repeat the same three paths, so only the colour index changes the result. The
 * player indexes do not follow the order of the path names.
 */
using UnityEngine;

//游戏资源的存放类

public class PlayerResource
{
	//人物预置地址
	public string playerPrefab;
	//武器预置地址
	public PlayerWeaponPre[] weapons;
	
	/// <summary>
	/// PlayerResources never sets playerPrefab, so it stays empty; the three weapon slots are null
	/// until filled in.
	/// </summary>
	public PlayerResource()
	{
		playerPrefab = string.Empty;
		weapons = new PlayerWeaponPre[3];
	}
}

/// <summary>
/// One weapon's prefab paths, indexed by colour from 0 to 2.
/// </summary>
public class PlayerWeaponPre
{
	//三种颜色的预置地址
	public string[] weaponPrefab;
	
	/// <summary>
	/// The three entries start as null, so each one must be assigned before use.
	/// </summary>
	public PlayerWeaponPre()
	{
		//初始化位三种颜色
		weaponPrefab = new string[3];
	}
}

public class PlayerResources
{
	
	/// <summary>
	/// Five entries, indexed 0 to 4; every one is filled by the constructor.
	/// </summary>
	public PlayerResource[] allPlayerPre;
	
	public PlayerResources()
	{
		allPlayerPre = new PlayerResource[5];

		// Index 0 holds the PlayerOne paths.
		allPlayerPre[0] = new PlayerResource();
		allPlayerPre[0].weapons[0] = new PlayerWeaponPre();
		allPlayerPre[0].weapons[0].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerOne_1";
		allPlayerPre[0].weapons[0].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerOne_2";
		allPlayerPre[0].weapons[0].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerOne_3";
		
		// Slots 1 and 2 hold the same strings as slot 0, so every weapon index gives the same
		// prefab for a given colour.
		allPlayerPre[0].weapons[1] = new PlayerWeaponPre();
		allPlayerPre[0].weapons[1].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerOne_1";
		allPlayerPre[0].weapons[1].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerOne_2";
		allPlayerPre[0].weapons[1].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerOne_3";
		
		allPlayerPre[0].weapons[2] = new PlayerWeaponPre();
		allPlayerPre[0].weapons[2].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerOne_1";
		allPlayerPre[0].weapons[2].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerOne_2";
		allPlayerPre[0].weapons[2].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerOne_3";
		
		// Index 2 holds the PlayerTwo paths and is filled before index 1.
		allPlayerPre[2] = new PlayerResource();
		allPlayerPre[2].weapons[0] = new PlayerWeaponPre();
		allPlayerPre[2].weapons[0].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerTwo_1";
		allPlayerPre[2].weapons[0].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerTwo_2";
		allPlayerPre[2].weapons[0].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerTwo_3";
		
		allPlayerPre[2].weapons[1] = new PlayerWeaponPre();
		allPlayerPre[2].weapons[1].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerTwo_1";
		allPlayerPre[2].weapons[1].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerTwo_2";
		allPlayerPre[2].weapons[1].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerTwo_3";
		
		allPlayerPre[2].weapons[2] = new PlayerWeaponPre();
		allPlayerPre[2].weapons[2].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerTwo_1";
		allPlayerPre[2].weapons[2].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerTwo_2";
		allPlayerPre[2].weapons[2].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerTwo_3";
		
		// Index 1 holds the PlayerThree paths, so indexes 1 and 2 are swapped relative to the
		// names.
		allPlayerPre[1] = new PlayerResource();
		allPlayerPre[1].weapons[0] = new PlayerWeaponPre();
		allPlayerPre[1].weapons[0].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerThree_1";
		allPlayerPre[1].weapons[0].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerThree_2";
		allPlayerPre[1].weapons[0].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerThree_3";
		
		allPlayerPre[1].weapons[1] = new PlayerWeaponPre();
		allPlayerPre[1].weapons[1].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerThree_1";
		allPlayerPre[1].weapons[1].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerThree_2";
		allPlayerPre[1].weapons[1].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerThree_3";
		
		allPlayerPre[1].weapons[2] = new PlayerWeaponPre();
		allPlayerPre[1].weapons[2].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerThree_1";
		allPlayerPre[1].weapons[2].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerThree_2";
		allPlayerPre[1].weapons[2].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerThree_3";
		
		// Index 3's names carry an extra "_1" segment before the colour number.
		allPlayerPre[3] = new PlayerResource();
		allPlayerPre[3].weapons[0] = new PlayerWeaponPre();
		allPlayerPre[3].weapons[0].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_1";
		allPlayerPre[3].weapons[0].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_2";
		allPlayerPre[3].weapons[0].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_3";
		
		allPlayerPre[3].weapons[1] = new PlayerWeaponPre();
		allPlayerPre[3].weapons[1].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_1";
		allPlayerPre[3].weapons[1].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_2";
		allPlayerPre[3].weapons[1].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_3";
		
		allPlayerPre[3].weapons[2] = new PlayerWeaponPre();
		allPlayerPre[3].weapons[2].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_1";
		allPlayerPre[3].weapons[2].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_2";
		allPlayerPre[3].weapons[2].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerGY_1_3";
		
		// Index 4 holds the HZ paths and is the last entry.
		allPlayerPre[4] = new PlayerResource();
		allPlayerPre[4].weapons[0] = new PlayerWeaponPre();
		allPlayerPre[4].weapons[0].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerHZ_1";
		allPlayerPre[4].weapons[0].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerHZ_2";
		allPlayerPre[4].weapons[0].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerHZ_3";
		
		allPlayerPre[4].weapons[1] = new PlayerWeaponPre();
		allPlayerPre[4].weapons[1].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerHZ_1";
		allPlayerPre[4].weapons[1].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerHZ_2";
		allPlayerPre[4].weapons[1].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerHZ_3";
		
		allPlayerPre[4].weapons[2] = new PlayerWeaponPre();
		allPlayerPre[4].weapons[2].weaponPrefab[0] = "PlayerCartEmitters/CartEmitter_PlayerHZ_1";
		allPlayerPre[4].weapons[2].weaponPrefab[1] = "PlayerCartEmitters/CartEmitter_PlayerHZ_2";
		allPlayerPre[4].weapons[2].weaponPrefab[2] = "PlayerCartEmitters/CartEmitter_PlayerHZ_3";
	}
}
