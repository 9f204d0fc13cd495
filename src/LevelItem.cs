/*
 * Drives one level button: it corrects its scale for the screen aspect, lights its earned stars,
 * and on load either enters the stage or opens the unlock tip when the player status check fails.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {
    public int idLevel;
    public UISelectLevel uISelectLevel;
    public tk2dSprite[] stars;
    public Transform pack_tips;
    public Transform effect_choose;
    private void Awake() {
        // Targets a 1.78 height-to-width ratio; a screen 960 wide and 1280 high gives 1.333, which
        // is off by more than 0.05, so y is scaled by 1.78 / 1.333, about 1.335.
        if ( Mathf.Abs( Screen.height / ( float )Screen.width - 1.78f ) > 0.05f ) {
            Vector3 scaler = new Vector3( 1, 1.78f / ( Screen.height / ( float )Screen.width ), 1 );
            transform.localScale = scaler;
            if ( pack_tips != null ) {
                pack_tips.localScale = Vector3.one;
            }
        }
    }
    public void InitStars( int want ) {
        // Only the first want stars are set and the rest keep their sprite; a want above
        // stars.Length throws, and zero or less changes nothing.
        for ( int i = 0; i < want; i++ ) {
            stars[ i ].SetSprite( "S_Star_1" );
        }
    }
    public void LoadLevel() {
        SoundManager._SoundManager.PlaySound( SoundType.BattleBegin, 1f );
        if ( MainUI.Instance.GetPlayerStatus() ) {
            EnterLevel();
        } else {
            UIMainManager.Instance.tips_Unlock.SetActive( true );
            UITipsFrame t_Frame = UIMainManager.Instance.tips_Unlock.GetComponent<UITipsFrame>();
            t_Frame.curItem = this;
            t_Frame.battleType = BattleType.Normal;
            t_Frame.InitPlayerTips();
        }
    }
    public void EnterLevel() {
        if ( UIMainManager.Instance.tips_Unlock.activeSelf ) {
            UIMainManager.Instance.tips_Unlock.SetActive( false );
        }
        // StageId and battleType are set before LoadBattle so the battle load sees this level.
        MainUI.Instance.StageId = idLevel;
        MainUI.Instance.battleType = BattleType.Normal;
        MainUI.Instance.LoadBattle();
    }
}
