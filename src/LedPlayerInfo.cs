/*
 * Fills a player info panel with MainUI's data for the player selected in uiPlayerSelect, then
 * shrinks three bars from full length to their stat scales. The name and stat texts and the bars
 * are reset first, and a coroutine eases the bars in after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LedPlayerInfo : MonoBehaviour {
    public Transform[] led_Bars;
    public tk2dTextMesh playerName;
    public tk2dTextMesh hp;
    public tk2dTextMesh attack;
    public tk2dTextMesh speed;
    public tk2dTextMesh desc;
    public UIPlayerSelect uiPlayerSelect;
    private void DisplayPlayerInfo() {
        playerName.text = string.Empty;
        hp.text = string.Empty;
        attack.text = string.Empty;
        speed.text = string.Empty;
        // Bars go back to full length so each animation starts from scale one even if an earlier
        // one finished shorter.
        led_Bars[ 0 ].localScale = Vector3.one;
        led_Bars[ 1 ].localScale = Vector3.one;
        led_Bars[ 2 ].localScale = Vector3.one;
        Vector3[] scaleTo = new Vector3[ 3 ];
        LedProperty t_Prop = MainUI.Instance.GetPlayInfoDisp( uiPlayerSelect.curPlayerIndex );
        playerName.text = t_Prop.name;
        desc.text = t_Prop.desc_Text;
        hp.text = t_Prop.text1;
        attack.text = t_Prop.text2;
        speed.text = t_Prop.text3;
        // The bar length is one minus the stat fraction, e.g. value1 0.3 gives an x scale of 0.7.
        scaleTo[ 0 ] = new Vector3( 1 - t_Prop.value1, 1, 1 );
        scaleTo[ 1 ] = new Vector3( 1 - t_Prop.value2, 1, 1 );
        scaleTo[ 2 ] = new Vector3( 1 - t_Prop.value3, 1, 1 );
        StartCoroutine( "BarShow", scaleTo );
    }
    IEnumerator BarShow( Vector3[] scaleTo ) {
        yield return new WaitForSeconds( 0.3f );
        // Eleven steps with t = 0, 0.1, … 1.0, so the last step lands exactly on scaleTo; the
        // steps are 0.05 seconds apart after the 0.3 second delay.
        for ( int i = 0; i < 11; i++ ) {
            led_Bars[ 0 ].localScale = Vector3.Lerp( Vector3.one, scaleTo[ 0 ], i * 0.1f );
            led_Bars[ 1 ].localScale = Vector3.Lerp( Vector3.one, scaleTo[ 1 ], i * 0.1f );
            led_Bars[ 2 ].localScale = Vector3.Lerp( Vector3.one, scaleTo[ 2 ], i * 0.1f );
            yield return new WaitForSeconds( 0.05f );
        }
    }
}
