/*
 * Pools effect objects per type. Awake publishes the instance in tThis. GetEffect reuses the
 * oldest pooled object, or instantiates its Resources prefab under this manager. ReturEffect
 * parks, deactivates and requeues an object.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class EffectsManager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static EffectsManager tThis = null;

    /// <summary>
    /// 是否加载完成
    /// </summary>
    public bool isCompleted = false;

    private EffectsList tEffectsList = new EffectsList();
    private EffectPrefab tEffectPrefab = new EffectPrefab();

    void Awake()
    {
        tThis = this;
    }

    IEnumerator InitEffectInst()
    {
		isCompleted = false;

		// Prewarms only types 0 to 8 with one instance each. isCompleted turns true one frame
		// later.
		for (int i = 0; i < 9; i++) {
			GameObject effectTmp = GetEffect((EffectType)i);
			ReturEffect(effectTmp,(EffectType)i);
		}
	    yield return 0;
		isCompleted = true;
    }

    /// <summary>
    /// 获取特效
    /// </summary>
    public GameObject GetEffect(EffectType type)
    {
        // RemoveAt(0) takes the oldest returned object, so reuse is first in, first out.
        if (tEffectsList.effects[(int)type].Count > 0)
        {
            GameObject effect = tEffectsList.effects[(int)type][0];
            tEffectsList.effects[(int)type].RemoveAt(0);
            return effect;
        }
        else
        {
            GameObject effect = Instantiate(Resources.Load(tEffectPrefab.effects[(int)type], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            effect.transform.parent = transform;
            return effect;
        }
    }

    /// <summary>
    /// 释放特效
    /// </summary>
    public void ReturEffect(GameObject effect ,EffectType type)
    {
        effect.transform.localPosition = ConstManager.initPos;
        effect.SetActive(false);
        // Returning the same object twice adds it twice, so two later GetEffect calls would hand
        // out one object.
        tEffectsList.effects[(int)type].Add(effect);
    }
}
