/*
 * Holds shared tuning values as static fields on a plain class that is never instantiated. These
 * include paired min/max bounds, fixed positions, value caps with step sizes, durations,
 * intervals, rates and per-assistant stats. Other classes read them directly. In the code shown
 * here, EffectsManager reads initPos.
 */
using UnityEngine;

public class ConstManager {
	/// <summary>
	/// Every field is public static and writable, not const or readonly, so a change made anywhere
	/// at runtime is seen by every reader.
	/// </summary>
	public static float baseOffset = -0.1f;
	public static float minX = -0.7f;
	public static float maxX = 0.7f;
	public static float maxY = 1.1f;
	public static float minY = -1.1f;
	/// <summary>
	/// outMinY and recycleY are both -1.2. spawnY at 1.5 lies beyond both maxY 1.1 and outMaxY 1.2.
	/// </summary>
	public static float outMinY = -1.2f;
	public static float outMaxY = 1.2f;
	public static float spawnY = 1.5f;
	public static float recycleY = -1.2f;
	public static float partnerMinX = -0.7f;
	public static float partnerMaxX = 0.7f;
	public static float partnerMaxY = 1.1f;
	public static float partnerMinY = -1.1f;
	public static float halfMinX = -0.5f;
	public static float halfMaxX = 0.5f;
	public static float unitMaxY = 1.0f;
	public static float unitMinY = -1.0f;
	public static float innerMinX = -0.6f;
	public static float innerMaxX = 0.6f;
	public static float innerMaxY = 0.85f;
	public static float innerMinY = -0.95f;
	public static float edgeMinX = -0.9f;
	public static float edgeMaxX = 0.9f;
	public static float edgeMaxY = 1.3f;
	public static float edgeMinY = -1.3f;
	/// <summary>
	/// initPos is where EffectsManager parks each effect it returns to its pool.
	/// </summary>
	public static Vector3 initPos = new Vector3 (0, -3, 0);
	public static Vector3 hidePos = new Vector3 (-10, -3, 0);
	public static Vector3 initPos2 = new Vector3 (0, -6, 0);
	public static Vector3 initPos3 = new Vector3 (0, -9, 0);
	/// <summary>
	/// The seven slot positions share z -4.1 and mirror across x = 0: slot 1 pairs with 7, 2 with 6
	/// and 3 with 5, while slot 4 sits at x 0.
	/// </summary>
	public static Vector3 slotPos1 = new Vector3 (-0.8f, 0, -4.1f);
	public static Vector3 slotPos2 = new Vector3 (-0.8f, 0.5f, -4.1f);
	public static Vector3 slotPos3 = new Vector3 (-0.4f, 1.2f, -4.1f);
	public static Vector3 slotPos4 = new Vector3 (-0, 1.2f, -4.1f);
	public static Vector3 slotPos5 = new Vector3 (0.4f, 1.2f, -4.1f);
	public static Vector3 slotPos6 = new Vector3 (0.8f, 0.5f, -4.1f);
	public static Vector3 slotPos7 = new Vector3 (0.8f, 0, -4.1f);
	/// <summary>
	/// Each max divides evenly by its step: 4000 / 50 = 80 for A, C and D, and 4000 / 20 = 200 for
	/// B.
	/// </summary>
	public static float valueMaxA = 4000;
	public static float valueStepA = 50;
	public static float valueMaxB = 4000;
	public static float valueStepB = 20;
	public static float valueMaxC = 4000;
	public static float valueStepC = 50;
	public static float valueMaxD = 4000;
	public static float valueStepD = 50;
	public static float durationA = 2;
	public static float durationB = 2;
	public static float durationC = 4;
	public static float durationD = 4;
	public static float durationE = 4;
	public static float durationF = 4;
	public static float intervalA = 1.5f;
	public static float intervalB = 1.5f;
	public static float intervalC = 0.5f;
	public static float intervalD = 0.3f;
	public static float intervalE = 1.5f;
	public static int weaponLevelSeconds = 15;
	public static int attackUpSeconds = 10;
	public static float rateA = 20;
	public static float rateB = 3;
	public static float rateC = 1;
	public static float obstacleDamageRate = 0.3f;
	public static float rangeMin = -0.5f;
	public static float rangeMax = 0.5f;
	public static float limitMax = 0.9f;
	public static float limitMin = -0.9f;
	public static float DrumstickHeal = 0.3f;
	public static float PartnerAttackUp = 0.1f;
	public static float PropSpeed = 0.5f;
	public static float ScoreSpeed = -0.5f;
	/// <summary>
	/// Vector3 is a struct, so monsterScale holds its own copy, and changing it never alters
	/// Vector3.one.
	/// </summary>
	public static Vector3 monsterScale = Vector3.one;
	/// <summary>
	/// The four assistant groups carry identical values: life 100, long damage base 50, multiplier
	/// 1.5 and 3 seconds.
	/// </summary>
	public static float AssistantLife = 100;
	public static float AssistantLongDamageBase = 50;
	public static float AssistantLongMulti = 1.5f;
	public static float AssistantLongMultiSec = 3f;
	public static float AssistantTwoLife = 100;
	public static float AssistantTwoLongDamageBase = 50;
	public static float AssistantTwoLongMulti = 1.5f;
	public static float AssistantTwoLongMultiSec = 3f;
	public static float AssistantThreeLife = 100;
	public static float AssistantThreeLongDamageBase = 50;
	public static float AssistantThreeLongMulti = 1.5f;
	public static float AssistantThreeLongMultiSec = 3f;
	public static float AssistantFourLife = 100;
	public static float AssistantFourLongDamageBase = 50;
	public static float AssistantFourLongMulti = 1.5f;
	public static float AssistantFourLongMultiSec = 3f;
}
