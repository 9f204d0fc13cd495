/*
 * Holds a lookup table of 55 slots for cart objects. Each slot has its own pool list and may also
 * have a Resources path, a sprite name, a sprite scale and a collider size. The arrays run in
 * parallel, so one integer index (CartsManager casts a CartType to it) selects every attribute for
 * that slot. The constructor fills only some slots; the rest keep null strings and zero vectors.
 * The indices given a path and the indices given sprite data do not overlap.
 */
using System.Collections.Generic;
using UnityEngine;

public class CartsList
{
	/// <summary>
	/// There is one list per slot, and each is created in the constructor so a pool is never null.
	/// CartsManager appends idle instances to these lists and takes them from the front.
	/// </summary>
	public List<GameObject>[] cartPools = new List<GameObject>[55];
	/// <summary>
	/// These paths are loaded as GameObject prefabs; any index not assigned below stays null.
	/// </summary>
	public string[] cartPaths = new string[55];
	public Object[] cartObjects = new Object[55];
	/// <summary>
	/// CartsManager.GetCart reads the sprite name, scale and collider size by the cart type's int
	/// value to dress a pool-0 instance, so these slots need no prefab path of their own.
	/// </summary>
	public string[] spriteNames = new string[55];
	public Vector3[] spriteScales = new Vector3[55];
	/// <summary>
	/// Written into the BoxCollider size of the dressed monster cart.
	/// </summary>
	public Vector3[] colliderSizes = new Vector3[55];
	
	public CartsList ()
	{

		// This covers all 55 slots, so every index in range has an empty list before CartsManager
		// adds to it.
		for (int i = 0; i < cartPools.Length; i++)
		{
			List<GameObject> list = new List<GameObject>();
			cartPools[i] = list;
		}
		
		// Slot 0 is the single prefab shared by every monster type that CartsManager routes to
		// pool 0. Those types get their look from the sprite arrays, not from their own path.
		cartPaths[0] = "Carts/MonsterCartGeneral";
		cartPaths[7] = "Carts/PartnerOne";
		
		cartPaths[14] = "Carts/PartnerTwo";
		cartPaths[16] = "Carts/PartnerFour";
		cartPaths[17] = "Carts/MonsterCartNormal5";
		cartPaths[18] = "Carts/MonsterCartNormal6";
		cartPaths[19] = "Carts/MonsterCartNormal7";
		cartPaths[20] = "Carts/P_ZF_1";
		cartPaths[21] = "Carts/P_ZF_2";
		cartPaths[22] = "Carts/P_ZF_3";
		cartPaths[23] = "Carts/P_ZF_4";

		//禁卫
		cartPaths[24] = "Carts/Moon";

		//神射手第一车头为技能
		cartPaths[25] = "Carts/Arrow";
		cartPaths[26] = "Carts/Stone";
		cartPaths[27] = "Carts/DZ_Weapon_L";
		cartPaths[28] = "Carts/DZ_Weapon_R";
		//马家普通攻击
		cartPaths[29] = "Carts/P_MC_1";
		cartPaths[30] = "Carts/P_MC_2";
		cartPaths[31] = "Carts/P_MC_3";
		cartPaths[32] = "Carts/P_ZY_1";
		cartPaths[33] = "Carts/P_ZY_2";
		
		cartPaths[34] = "Carts/P_MC_4";
		cartPaths[35] = "Carts/P_MC_5";
		cartPaths[36] = "Carts/P_ZF_5";
		
		cartPaths[37] = "Carts/P_ZY_3";

		//黄忠
		cartPaths[46] = "Carts/P_HZ_1";
		cartPaths[47] = "Carts/P_HZ_2";
		cartPaths[48] = "Carts/P_HZ_3";

		//关羽
		cartPaths[49] = "Carts/P_GY_1";
		
		//炸弹
		cartPaths[52] = "Carts/MonsCartBomb";
		cartPaths[53] = "Carts/SunDao_R";
		cartPaths[54] = "Carts/SunDao_L";
		
		//普通僵尸资源
		spriteNames[5] = "Light1";
		spriteNames[6] = "Fire1";
		spriteNames[8] = "MonsterNormal_1";
		spriteNames[9] = "MonsterNormal_2";
		spriteNames[10] = "MonsterNormal_3";
		spriteNames[11] = "MonsterNormal_4";
		//蛮将僵尸
		spriteNames[12] = "MonsterNormal_2";
		//新的僵尸车头资源
		spriteNames[38] = "NewCart_21";
		spriteNames[39] = "NewCart_5";
		spriteNames[40] = "NewCart_9";
		spriteNames[41] = "NewCart_4";
		spriteNames[42] = "NewCart_2";
		spriteNames[43] = "NewCart_19";
		spriteNames[44] = "NewCart_13";
		spriteNames[45] = "NewCart_3";
		
		spriteNames[51] = "NewCart_24";

		
		// x and y are equal in each entry, so the sprite keeps its proportions; for example, slot
		// 10 is shrunk to a quarter.
		spriteScales[5] = new Vector3(0.05f, 0.05f, 1);
		spriteScales[6] = new Vector3(0.05f, 0.05f, 1);
		spriteScales[8] = new Vector3(0.1f, 0.1f, 1);
		spriteScales[9] = new Vector3(0.1f, 0.1f, 1);
		spriteScales[10] = new Vector3(0.25f, 0.25f, 1);
		spriteScales[11] = new Vector3(0.25f, 0.25f, 1);
		spriteScales[12] = new Vector3(0.1f, 0.1f, 1);
		spriteScales[38] = new Vector3(0.1f, 0.1f, 0.1f);
		spriteScales[39] = new Vector3(0.05f, 0.05f, 1);
		spriteScales[40] = new Vector3(0.06f, 0.06f, 1);
		spriteScales[41] = new Vector3(0.08f, 0.08f, 1);
		spriteScales[42] = new Vector3(0.15f, 0.15f, 1);
		spriteScales[43] = new Vector3(0.05f, 0.05f, 1);
		spriteScales[44] = new Vector3(0.05f, 0.05f, 1);
		spriteScales[45] = new Vector3(0.06f, 0.06f, 1);
		
		spriteScales[51] = new Vector3(0.2f, 0.2f, 1);

		
		// Unlike the scales, x and y differ here. For example, slot 51 gives a 0.4 by 0.08 box,
		// five times wider than tall, while z is 0.1 in every entry.
		colliderSizes[5] = new Vector3(0.04f, 0.05f, 0.1f);
		colliderSizes[6] = new Vector3(0.05f, 0.06f, 0.1f);
		colliderSizes[8] = new Vector3(0.03f, 0.1f, 0.1f);
		colliderSizes[9] = new Vector3(0.03f, 0.1f, 0.1f);
		colliderSizes[10] = new Vector3(0.04f, 0.04f, 0.1f);
		colliderSizes[11] = new Vector3(0.03f, 0.1f, 0.1f);
		colliderSizes[12] = new Vector3(0.03f, 0.1f, 0.1f);
		colliderSizes[38] = new Vector3(0.06f, 0.1f, 0.1f);
		colliderSizes[39] = new Vector3(0.04f, 0.05f, 0.1f);
		colliderSizes[40] = new Vector3(0.05f, 0.05f, 0.1f);
		colliderSizes[41] = new Vector3(0.05f, 0.05f, 0.1f);
		colliderSizes[42] = new Vector3(0.02f, 0.1f, 0.1f);
		colliderSizes[43] = new Vector3(0.03f, 0.05f, 0.1f);
		colliderSizes[44] = new Vector3(0.05f, 0.05f, 0.1f);
		colliderSizes[45] = new Vector3(0.04f, 0.04f, 0.1f);
		
		colliderSizes[51] = new Vector3(0.4f, 0.08f, 0.1f);

	}
}
