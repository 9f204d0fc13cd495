/*
 * Pools obstacle GameObjects by type and spawns them on a timer. ObstaclesList keeps one list per
 * type index and ObstaclePrefab keeps the matching Resources path, so an ObstacleType's integer
 * value selects both. GetObstacle reuses a pooled object or instantiates a new one, and
 * ReturObstacle parks it back in its list. StartWork runs a coroutine that repeatedly reads the
 * next spawn entry from SceneManager, places that obstacle and waits for the entry's time.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 障碍物序列
/// </summary>
public class ObstaclesList
{
    /// <summary>
    /// Nine lists, one per type index, matching the nine prefab paths.
    /// </summary>
    public System.Collections.Generic.List<GameObject>[] queues = new System.Collections.Generic.List<GameObject>[9];

    public ObstaclesList()
    {
        for (int i = 0; i < queues.Length; i++)
        {
            System.Collections.Generic.List<GameObject> queue = new System.Collections.Generic.List<GameObject>();
            queues[i] = queue;
        }
    }
}

/// <summary>
/// 障碍物的预制体路径
/// </summary>
public class ObstaclePrefab
{
    public readonly string[] prefabPath = new string[9];

    public ObstaclePrefab()
    {
        prefabPath[0] = "Obstacles/ObstaclesFence";
        prefabPath[1] = "Obstacles/ObstaclesCage";
        prefabPath[2] = "Obstacles/ObstaclesFlag";
        prefabPath[3] = "Obstacles/ObstaclesTower";
        prefabPath[4] = "Obstacles/ObstaclesStone1";
        prefabPath[5] = "Obstacles/ObstaclesStone2";
        prefabPath[6] = "Obstacles/ObstaclesStone";
        prefabPath[7] = "Obstacles/ObstaclesStone3";
        prefabPath[8] = "Obstacles/ObstaclesStone4";
    }
}

public class ObstaclesManager : MonoBehaviour
{
    //唯一接口
    public static ObstaclesManager instance;
    /// <summary>
    /// Stored by StartWork; the spawn loop takes its delays from each entry instead.
    /// </summary>
    private float time;
    private Object[] obstacleObjs;
    public bool Init;
    /// <summary>
    /// Index of the next spawn entry requested from SceneManager; it cycles through 1 to 150.
    /// </summary>
    private int curIndex = 1;

    private ObstaclesList list = new ObstaclesList();
    private ObstaclePrefab prefabs = new ObstaclePrefab();

    void Awake()
    {
        // Other scripts reach the manager through this static field; the last one to wake replaces
        // any earlier one.
        instance = this;
    }


    /// <summary>
    /// 初始化障碍物实例
    /// </summary>
    IEnumerator InitObstaclesInst()
    {
        // Fills each pool with one object per type, then after one frame sets Init so that callers
        // can poll for readiness.
        Init = false;
        int num = prefabs.prefabPath.Length;

        for (int i = 0; i < num; i++)
        {
            GameObject g = GetObstacle((ObstacleType)i);
            ReturObstacle(g, (ObstacleType)i);
        }

        yield return 0;
        Init = true;
    }

    public void StartWork(float time)
    {
        this.time = time;
        StartCoroutine("ContinueCreatObstacles");
    }

    public void StopWork()
    {
        StopCoroutine("ContinueCreatObstacles");
    }
    /// <summary>
    /// 获得障碍物
    /// </summary>
    /// <param name="num">序号</param>
    /// <returns>返回障碍物</returns>
    public GameObject GetObstacle(ObstacleType num)
    {
        GameObject g;
        if (list.queues[(int)num].Count > 0)
        {
            // The oldest pooled object is taken first.
            g = list.queues[(int)num][0];
            list.queues[(int)num].RemoveAt(0);
        }
        else
        {
            // When the pool is empty, the prefab is loaded from Resources and the new instance is
            // parented under the manager.
            g = Instantiate(Resources.Load(prefabs.prefabPath[(int)num], typeof(GameObject)),
                Vector3.zero, Quaternion.identity) as GameObject;
            g.transform.parent = transform;
        }
        return g;
    }

    /// <summary>
    /// 收回障碍物
    /// </summary>
    /// <param name="g">障碍物</param>
    /// <param name="num">序号</param>
    public void ReturObstacle(GameObject g, ObstacleType num)
    {
        // Deactivated and parked at ConstManager.hidePos so a pooled object is neither visible nor hit.
        g.SetActive(false);
        //将障碍物移到屏幕外
        g.transform.position = ConstManager.hidePos;

        // Duplicates are not checked, so an object returned twice is listed twice.
        list.queues[(int)num].Add(g);
    }

    /// <summary>
    /// 创建障碍物实例
    /// </summary>
    public void CreatObstacles(ObstaclePosProperty pr)
    {
        // int.Parse throws a FormatException if the entry's type text is not an integer.
        GameObject g = GetObstacle((ObstacleType)int.Parse(pr.type));
        g.transform.position = pr.pos;
        g.transform.rotation = Quaternion.Euler(pr.rotation);
        g.SetActive(true);
        Obstacle o = g.GetComponent<Obstacle>();
        // Must come before InitObstacle, because Moving starts there and loops only while isActive
        // is true.
        o.isActive = true;
        o.isDead = false;
        o.InitObstacle();
    }


    /// <summary>
    /// 创建障碍物实例
    /// </summary>
    public void CreatObstacles(MonsterTeam team)
    {
        foreach (MonsterProperty mon in team._monsterPropertys)
        {
            // Each monster's type number doubles as the obstacle type index.
            GameObject g = GetObstacle((ObstacleType)mon._monsterType);
            g.transform.position = mon._startPosition;
            g.transform.rotation = Quaternion.Euler(mon._startRotation);
            g.SetActive(true);
            Obstacle o = g.GetComponent<Obstacle>();
            o.isActive = true;
            o.isDead = false;
            o.InitObstacle();
        }
    }

    IEnumerator ContinueCreatObstacles()
    {
        int maxObstacleCount = 150;
        while (true)
        {
            ObstaclePosProperty posProperty = SceneManager.instance.GetObstacleFormList(curIndex);
            CreatObstacles(posProperty);
            // Wraps 150 back to 0 before the increment, so entries run from 1 to 150 and then
            // start again at 1.
            curIndex %= maxObstacleCount;
            curIndex++;
            yield return new WaitForSeconds(posProperty.time);
        }
    }
}
