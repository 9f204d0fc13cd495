/*
 * Plain data for obstacles: ObstaclePosProperty describes one scheduled spawn, and
 * ObstacleProperty holds a type's level-scaled health and the prop it drops, which Obstacle reads
 * when it is hit and when it dies.
 */
using UnityEngine;
/// <summary>
/// 障碍物的位置属性
/// </summary>
public class ObstaclePosProperty
{
    /// <summary>
    /// Numeric obstacle type kept as text; ObstaclesManager turns it into an ObstacleType index
    /// with int.Parse.
    /// </summary>
    public string type;

    public Vector3 pos;

    public Vector3 rotation;

    /// <summary>
    /// Seconds that ObstaclesManager waits after this spawn before the next one.
    /// </summary>
    public float time;

    public ObstaclePosProperty()
    {
        this.type = string.Empty;
        this.pos = new Vector3();
        this.rotation = new Vector3();
        this.time = 0;
    }
}

/// <summary>
/// 障碍物的属性
/// </summary>
public class ObstacleProperty
{
    public ObstacleType type;

    public int hp;

    public PropType propType;

    /// <summary>
    /// Fixed Fence defaults with level-1 health, whatever the current level.
    /// </summary>
    public ObstacleProperty()
    {
        this.type = ObstacleType.Fence;
        this.hp = 1500;
        this.propType = PropType.UpperSpeed;
    }

    public ObstacleProperty(ObstacleType curType)
    {
        // Health grows by 140% of the base per level above the first: level 1 gives 1500, and
        // level 2 gives 1500 * 2.4 = 3600.
        this.hp = (int)(1500 * (1 + (SceneManager.instance.iLevel - 1) * 1.4f));
        switch (curType)
        {
            case ObstacleType.Fence:
                this.type = ObstacleType.Fence;
                this.propType = PropType.UpperSpeed;
                break;
            case ObstacleType.Cage:
                this.type = ObstacleType.Cage;
                this.propType = PropType.Partner;
                break;
            case ObstacleType.Flag:
                this.type = ObstacleType.Flag;
                this.propType = PropType.Drumstick;
                break;
            case ObstacleType.Tower:
                this.type = ObstacleType.Tower;
                this.propType = PropType.UpperLevel;
                break;
            case ObstacleType.Stone1:
                this.type = ObstacleType.Stone1;
                this.propType = PropType.Partner;
                break;
            case ObstacleType.Stone2:
                this.type = ObstacleType.Stone2;
                this.propType = PropType.Partner;
                break;
            // Any type not listed, Stone among them, is stored as Stone and drops a Shield.
            default:
                this.type = ObstacleType.Stone;
                this.propType = PropType.Shield;
                break;
        }
    }
}
