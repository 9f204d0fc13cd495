/*
 * Shows one of three tip panels picked by index, sets the matching amount text and number sprite,
 * and a coroutine hides the object after a button sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KidPackage_Tips : MonoBehaviour {
    public GameObject[] tips;
    public tk2dTextMesh rmb_Count;
    public tk2dSprite t_Num;

    public void Display( int index ) {
        // Runs exactly three times, so tips needs at least three entries; an index outside 0 to 2
        // hides every tip and leaves the text and sprite unchanged.
        for ( int i = 0; i < 3; i++ ) {
            if ( i == index ) {
                tips[ i ].SetActive( true );
            } else {
                tips[ i ].SetActive( false );
            }
        }
        switch ( index ) {
            case 0:
            rmb_Count.text = "0.1";
            t_Num.SetSprite( "Num_KidPackage_1" );
            break;
            case 1:
            rmb_Count.text = "5";
            t_Num.SetSprite( "Num_KidPackage_2" );
            break;
            case 2:
            rmb_Count.text = "12";
            t_Num.SetSprite( "Num_KidPackage_3" );
            break;
            default:
            break;
        }
    }

    IEnumerator Close() {
        SoundManager._SoundManager.PlaySound( SoundType.ButtonNormal, 1f );
        yield return new WaitForSeconds( 0.2f );
        gameObject.SetActive( false );
    }
}
