/*
 * Plays named sound effects by rotating through the AudioSources found under this object. Other
 * scripts reach it through the static _SoundManager, which Awake sets, so they must not call it
 * before Awake runs. Nothing plays while MainUI's _IsOpenSound is false.
 */
using UnityEngine;

public enum SoundType{None,ButtonReturn,SelectSkill,UpgradeSuccess,
	ButtonNormal,ReceiveReward,SelectLevel,PauseGame,SMonsterDead,
	MMonsterDead,LMonsterDead,LvBuDead,Shield,Heal,MonsterBeAttack,
	StoneBeAttack,TowerBeAttack,CageDead,TowerDead,ObsDead,PlayerWalk,
	PlayerBeAttack,WeaponCraze,PlayerDead,BossWarning,BattleVictory,
	SpeAttack,ObstDestroy,UIChange,ButtonBuy,BattleBegin,GetProp,GetGold,
	GetCoin,ShieldDisable
}

public class SoundManager : MonoBehaviour
{
	public static SoundManager _SoundManager;

	/// <summary>
	/// This is the index of the next source to use. Successive calls cycle through all sources, so
	/// a source still playing its clip can be cut off.
	/// </summary>
	int _NextSource;
	public AudioSource[] audios;
	public AudioClip ButtonReturn,SelectSkill,UpgradeSuccess,
						ButtonNormal,ReceiveReward,SelectLevel,PauseGame,
						SMonsterDead,MMonsterDead,LMonsterDead,LvBuDead,
						Shield,Heal,MonsterBeAttack,StoneBeAttack,
						TowerBeAttack,CageDead,TowerDead,ObsDead,
						PlayerWalk,PlayerBeAttack,WeaponCraze,PlayerDead,
						BossWarning,BattleVictory,SpeAttack,ObstDestroy,
						UIChange,ButtonBuy,BattleBegin,GetProp,GetGold,GetCoin,
				        ShieldDisable;

	
	void Awake()
	{
		_SoundManager = this;
		audios = GetComponentsInChildren<AudioSource>();
	}

	public void PlaySound(SoundType sound, float volume = 1f)
	{
        if (MainUI.Instance._IsOpenSound) 
        {
            // The index wraps before use. For example, with 4 sources, the fifth call finds
            // _NextSource at 4 and uses source 0.
            _NextSource = _NextSource % audios.Length;
            // Reflection looks up the public AudioClip field whose name matches the enum member
            // exactly. Any new SoundType therefore needs a field with the same name.
            audios[_NextSource].clip = this.GetType().GetField(sound.ToString()).GetValue(this) as AudioClip;
            audios[_NextSource].volume = volume;
            audios[_NextSource].Play();
            _NextSource++;
        }
	}
}
