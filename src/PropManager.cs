/*
 * Keeps a pool of inactive prop GameObjects per prop type and spawns them as drops in set
 * patterns. GetPorp takes from the type's list, or instantiates the prefab named at that type's
 * index in PorpPrefab when the list is empty. ReturPorp deactivates an object and appends it to
 * the same list. DropScore and DropProp place each object at the drop point and pass a launch
 * angle to the Prop component's InitPorp. Boss drops also set m_vecInitPos to a point on
 * concentric rings around the drop point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PropManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the drop methods reach the pool through it.
    /// </summary>
    public static PropManager    Instance;
    /// <summary>
    /// Both tables are indexed by (int)PropType, so the pool list and the prefab name for a type
    /// share one slot.
    /// </summary>
    PorpsList                    porpList = new PorpsList();
    PorpPrefab                   porpPrefabs = new PorpPrefab();
    List<PropProperty>           propItem;
    Vector3                      bossPosition;
    Object[]                     audioClips;

    /// <summary>
    /// Set false at the start of InitPropInst and true only after its single yield.
    /// </summary>
    public bool                  IsInited;
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Fills the pools for types 0 through 7 with one object each. An empty list makes GetPorp
    /// instantiate, and ReturPorp parks the new object, so later gets for those types reuse it.
    /// </summary>
    IEnumerator InitPropInst()
    {
        IsInited = false;
        int i = 0;
        while (i < 8)
        {
            PropType prop = (PropType)i;
            GameObject obj = GetPorp(prop);
            ReturPorp(obj, prop);
            i = i + 1;
        }
        yield return 0;
        IsInited = true;
    }

    public GameObject GetPorp(PropType type)
    {
        GameObject obj;
        // Takes from the front of the list; a pool of several parked objects hands them out oldest
        // first.
        if (porpList.List[(int)type].Count > 0)
        {
            obj = porpList.List[(int)type][0];
            porpList.List[(int)type].RemoveAt(0);
        }
        else
        {
            // Objects created here are parented to this manager. ReturPorp later sets
            // localPosition, which is relative to this parent.
            obj = Instantiate(Resources.Load(porpPrefabs.PrefabsName[(int)type], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.parent = transform;
        }
        return obj;
    }

    /// <summary>
    /// Parks the object inactive at ConstManager.initPos3 so GetPorp can hand it out again;
    /// the caller must pass the same type it was taken as.
    /// </summary>
    public void ReturPorp(GameObject porp, PropType type)
    {
        porp.SetActive(false);
        porp.transform.localPosition = ConstManager.initPos3;
        porpList.List[(int)type].Add(porp);
    }

    public void DropScore(DropPropType dropType, Vector3 pos)
    {
        if (dropType == DropPropType.Monster)
        {
            //如果是怪物掉落经验，直接生成到怪物位置
            GameObject obj = Instance.GetPorp(PropType.Score);
            // Drops are placed at z = -4.8 throughout; only x and y come from the caller.
            obj.transform.position = new Vector3(pos.x, pos.y, -4.8f);
            obj.SetActive(true);
            Prop score = obj.GetComponent<Prop>();
            score.dropPropType = DropPropType.Monster;
            score.InitPorp(0);
        }
        else
        {
            //Boss掉落全屏幕经验
            float r = 0.08f;
            Vector3 objectPos;
            // Three rings of radius r·i holding 5·i props, 5 + 10 + 15 = 30 score props in all.
            // Ring 2, for example, has radius 0.16 and a step of 6.283/10 radians.
            for (int i = 1; i < 4; i++)
            {
                for (int j = 0; j < (i * 5); j++)
                {
                    objectPos = new Vector3(r * i * Mathf.Cos(6.283f * j / (i * 5)) + pos.x,
                                             r * i * Mathf.Sin(6.283f * j / (i * 5)) + pos.y,
                                            -4.8f);
                    GameObject obj = Instance.GetPorp(PropType.Score);
                    // Each prop starts at the boss position, and m_vecInitPos carries its own ring
                    // point.
                    obj.transform.position = new Vector3(pos.x, pos.y, -4.8f);
                    obj.SetActive(true);
                    Prop score = obj.GetComponent<Prop>();
                    score.m_vecInitPos = objectPos;
                    score.dropPropType = DropPropType.Boss;
                    score.InitPorp(0);
                }
            }
        }
    }



    /// <summary>
    /// 怪物或者BOSS掉落物品
    /// </summary>
    /// <param name="propItem"></param>
    /// <param name="pos"> 怪物位置 </param>
    public void DropProp(List<PropProperty> propItem, Vector3 pos, DropPropType type)
    {
        GameObject obj;
        float      direction;
        switch (type)
        {
            
            case DropPropType.Monster:
                // One launch angle per item, picked in list order, so the list is expected to hold
                // at most eight items.
                float[] angle = new float[8]{-1.5f,1f,-0.5f,2f,0.5f,-1f,-2f,1.5f};
                int num = 0;
                foreach (PropProperty pro in propItem)
                {
                    obj = Instance.GetPorp(pro.propType);
                    obj.transform.position = new Vector3(pos.x, pos.y, -4.8f);
                    obj.SetActive(true);
                    if (pro.propType == PropType.Gold || pro.propType == PropType.Coin)
                        obj.GetComponent<Prop>().count = pro.count;
                    obj.GetComponent<Prop>().dropPropType = DropPropType.Monster;
                    obj.GetComponent<Prop>().InitPorp(angle[num]);
                    num += 1;
                }

                break;
            case DropPropType.Obstacle:
                foreach (PropProperty pro in propItem)
                {
                    obj = Instance.GetPorp(pro.propType);
                    obj.transform.position = new Vector3(pos.x, pos.y, -4.8f);
                    obj.SetActive(true);
                    // Obstacle drops get a random direction in [0, 6.28) radians and keep the
                    // Prop's current count and dropPropType.
                    direction = Random.Range(0f, 6.28f);
                    obj.GetComponent<Prop>().InitPorp(direction);
                }
                break;
            case DropPropType.Player:
                // A random base angle in the first quarter turn, stepped by 1.256, about a fifth
                // of a turn, per item. Five items give angles base+1.256 through base+6.28, spaced
                // evenly around a full circle.
                float angle1 = Random.Range(0f, 1.57f);
                int num1 = 1;
                float len = 1.256f;
                foreach (PropProperty pro in propItem)
                {
                    obj = Instance.GetPorp(pro.propType);
                    obj.transform.position = new Vector3(pos.x, pos.y, -4.8f);
                    obj.SetActive(true);
                    obj.GetComponent<Prop>().InitPorp(angle1 +(num1)*len);                  
                    num1 += 1;
                }
                break;
            default:
                // Any other type, including Boss, is stored in fields that BossDrop reads. A later
                // call overwrites them.
                this.propItem = propItem;
                bossPosition = pos;
                BossDrop();
                break;
        }
    }
    void  BossDrop()
    {
        GameObject obj;
        float angle = 0;
        int     count = 0;
        float r = 0.08f;
        Vector3 objectPos;
        // Ring i holds 6·i slots, so five rings take at most 6+12+18+24+30 = 90 items. Further
        // items are not spawned, and the early return stops at the first unused slot.
        int length = propItem.Count;
        for (int i = 1; i < 6; i++)
        {
            for (int j = 0; j < (i * 6); j++)
            {
                if (count < length)
                {
                    objectPos = new Vector3(r * i * Mathf.Cos(6.283f * j / (i * 6)) + bossPosition.x,
                                         r * i * Mathf.Sin(6.283f * j / (i * 6)) + bossPosition.y,
                                        -4.8f);
                    obj = Instance.GetPorp(propItem[count].propType);
                    obj.transform.position = new Vector3(bossPosition.x, bossPosition.y, -4.8f);
                    obj.SetActive(true);
                    Prop prop = obj.GetComponent<Prop>();
                    prop.m_vecInitPos = objectPos;
                    prop.count = propItem[count].count;
                    prop.dropPropType = DropPropType.Boss;
                    // The rigidbody is destroyed before InitPorp. Every boss item gets launch
                    // angle 0 and relies on m_vecInitPos for its spread.
                    Destroy(prop.rigidbody);
                    prop.InitPorp(angle);
                    count += 1;
                }
                else
                {
                    return;
                }
            }
        }
    }
}

public class PorpsList
{
    /// <summary>
    /// Twelve lists, one per prefab name in PorpPrefab, created empty by the constructor.
    /// </summary>
    public List<GameObject>[] List = new List<GameObject>[12];

    public PorpsList()
    {
        for (int i = 0; i < List.Length; i++)
        {
            List<GameObject> temp = new List<GameObject>();
            List[i] = temp;
        }
    }
}

public class PorpPrefab
{
    /// <summary>
    /// Each index must match the (int)PropType value it serves, since GetPorp loads from Resources
    /// by this name.
    /// </summary>
    public readonly string[] PrefabsName = new string[12];
    public PorpPrefab()
    {
        PrefabsName[0] = "Props/PropsDrumstick";
        PrefabsName[1] = "Props/PropsUpperAttack";
        PrefabsName[2] = "Props/PropsShield";
        PrefabsName[3] = "Props/PropsGold";
        PrefabsName[4] = "Props/PropsCoin";
        PrefabsName[5] = "Props/PropsUpperLevel";
        PrefabsName[6] = "Props/PropsPartner";
        PrefabsName[7] = "Props/PropsBombTraget";
        PrefabsName[8] = "Props/PropsSpeAttack";
        PrefabsName[9] = "Props/PropsBossGold";
        PrefabsName[10] = "Props/PropsBossCoin";
        PrefabsName[11] = "Props/PropsScore";
    }
}
