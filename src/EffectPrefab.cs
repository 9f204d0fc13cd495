/// <summary>
/// Maps each EffectType to the Resources path of its prefab, indexed by the enum's integer value.
/// EffectsManager reads these paths whenever its pool for a type is empty.
/// </summary>
public class EffectPrefab
{

    /// <summary>
    /// readonly fixes only the array reference, so its entries stay writable. The array has 15
    /// slots, so a type whose integer value is 15 or more would throw when indexed.
    /// </summary>
    public readonly string[] effects = new string[15];

    public EffectPrefab()
    {
        effects[(int)EffectType.Bomb] = "Effect/Bomb8";

        effects[(int)EffectType.MonsterDead] = "Effect/MonsterDead";

        effects[(int)EffectType.BossDead] = "Effect/BossDead";

        effects[(int)EffectType.Explosion] = "Effect/MonsterBomb";

		effects[(int)EffectType.UpperLevel] = "Effect/E_UpperLevel";
		
		effects[(int)EffectType.Heal] = "Effect/E_Heal";
		
		effects[(int)EffectType.Shield] = "Effect/E_Shield";
		
		effects[(int)EffectType.UpperSpeed] = "Effect/E_UpperSpeed";
		
		effects[(int)EffectType.AddSpeAttack] = "Effect/E_AddSpeAttack";
		
		effects[(int)EffectType.BeSpeAttack] = "Effect/BeSpaAttack";
		
		effects[(int)EffectType.BombPartner] = "Effect/BombPartner";
		
		effects[(int)EffectType.FireAttack] = "Effect/FireAttack";

		effects[(int)EffectType.BossStep] = "Effect/BossStep";

		effects[(int)EffectType.MCBomb_1] = "Effect/MCBomb_1";

		effects[(int)EffectType.MCBomb_2] = "Effect/MCBomb_2";
    }
}
