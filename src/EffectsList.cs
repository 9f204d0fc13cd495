/*
 * Holds one free list of pooled effect objects per EffectType, indexed by the enum's integer
 * value. It has 15 slots, matching EffectPrefab's path array.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectsList
{
    // 供应池
    public  List<GameObject>[] effects = new List<GameObject>[15];

    public EffectsList()
    {
		// Each slot gets its own new List. If two slots shared one instance, their pools would mix
		// types.
		List<GameObject> tList = new List<GameObject>();
		effects[0] = tList;
		tList = new List<GameObject>();
		effects[1] = tList;
		tList = new List<GameObject>();
		effects[2] = tList;
		tList = new List<GameObject>();
		effects[3] = tList;
		tList = new List<GameObject>();
		effects[4] = tList;
		tList = new List<GameObject>();
		effects[5] = tList;
		tList = new List<GameObject>();
		effects[6] = tList;
		tList = new List<GameObject>();
		effects[7] = tList;
		tList = new List<GameObject>();
		effects[8] = tList;
		tList = new List<GameObject>();
		effects[9] = tList;
		tList = new List<GameObject>();
		effects[10] = tList;
		tList = new List<GameObject>();
		effects[11] = tList;
		tList = new List<GameObject>();
		effects[12] = tList;
		tList = new List<GameObject>();
		effects[13] = tList;
		tList = new List<GameObject>();
		effects[14] = tList;
    }
}
