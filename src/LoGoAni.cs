/*
 * Plays the title logo intro each time the object is enabled: the panel slides down into place,
 * the four logo pieces spread out in two pairs, the text zooms in, and only then is the landing
 * prompt shown, made clickable and set pulsing. Each animation step waits one frame, so apart from
 * the fixed waits the timing depends on frame rate.
 */
using UnityEngine;
using System.Collections;

public class LoGoAni : MonoBehaviour {
    public Transform logo_L;
    public Transform logo_R;
    public Transform logo_LD;
    public Transform logo_RD;
    public Transform logo_Text;
    public GameObject t_Landing;
    public GameObject landing;
    public GameObject effect;
    private void Awake() {
        if ( Mathf.Abs( Screen.height / ( float )Screen.width - 1.78f ) > 0.05f ) {
            // 1 / (ratio / 1.78) equals 1.78 / ratio against a 1.78 target; a height-to-width
            // ratio of 1.5 scales y by about 1.19.
            transform.localScale = new Vector3( 1, 1 / ( Screen.height / ( float )Screen.width / 1.78f ), 1 );
        }
    }
    private void OnEnable() {
        t_Landing.SetActive( false );
        // The landing collider stays off until the intro ends, so the prompt cannot be pressed
        // mid-animation.
        landing.collider.enabled = false;
        gameObject.transform.localPosition = new Vector3( 0, 11, -0.2f );
        StartCoroutine( "Display" );
    }
    IEnumerator Display() {
        // Pieces are stacked at the centre first, so the spreads below start from the same point
        // on every enable.
        logo_L.localPosition = new Vector3( 0, 0, 0.1f );
        logo_R.localPosition = new Vector3( 0, 0, 0.1f );
        logo_LD.localPosition = new Vector3( 0, 0, 0.1f );
        logo_RD.localPosition = new Vector3( 0, 0, 0.1f );
        logo_Text.localPosition = new Vector3( 0, 0, -0.1f );
        logo_Text.gameObject.SetActive( false );
        yield return new WaitForSeconds( 0.5f );
        gameObject.SetActive( true );
        Vector3 org = transform.localPosition;
        Vector3 to = new Vector3( 0, 5.85f, -0.2f );
        // 21 steps with t = 0, 0.05, … 1.0 move the panel from y 11 to 5.85, one step per frame.
        for ( int i = 0; i < 21; i++ ) {
            transform.localPosition = Vector3.Lerp( org, to, i * 0.05f );
            yield return 0;
        }
        Vector3 logo_L_org = logo_L.localPosition;
        Vector3 logo_L_to = new Vector3( -3.1f, -0.71f, 0.1f );
        Vector3 logo_R_org = logo_R.localPosition;
        Vector3 logo_R_to = new Vector3( 3.1f, -0.71f, 0.1f );
        Vector3 logo_LD_org = logo_LD.localPosition;
        Vector3 logo_LD_to = new Vector3( -1.67f, -1.56f, 0.1f );
        Vector3 logo_RD_org = logo_RD.localPosition;
        Vector3 logo_RD_to = new Vector3( 1.67f, -1.56f, 0.1f );
        yield return new WaitForSeconds( 0.2f );
        for ( int i = 0; i < 11; i++ ) {
            logo_LD.localPosition = Vector3.Lerp( logo_LD_org, logo_LD_to, i * 0.1f );
            logo_RD.localPosition = Vector3.Lerp( logo_RD_org, logo_RD_to, i * 0.1f );
            yield return 0;
        }
        yield return new WaitForSeconds( 0.2f );
        for ( int i = 0; i < 11; i++ ) {
            logo_L.localPosition = Vector3.Lerp( logo_L_org, logo_L_to, i * 0.1f );
            logo_R.localPosition = Vector3.Lerp( logo_R_org, logo_R_to, i * 0.1f );
            yield return 0;
        }
        yield return new WaitForSeconds( 0.2f );
        logo_Text.gameObject.SetActive( true );
        org = logo_Text.localPosition;
        to = new Vector3( 0, 0, -0.1f );
        Vector3 scaleOrg = new Vector3( 2, 2, 1 );
        // Six steps with t = 0, 0.2, … 1.0 shrink the text from double size to normal.
        for ( int i = 0; i < 6; i++ ) {
            logo_Text.localPosition = Vector3.Lerp( org, to, i * 0.2f );
            logo_Text.localScale = Vector3.Lerp( scaleOrg, Vector3.one, i * 0.2f );
            yield return 0;
        }
        effect.SetActive( true );
        t_Landing.SetActive( true );
        landing.collider.enabled = true;
        StartCoroutine( "TextDisplay" );
    }
    IEnumerator TextDisplay() {
        tk2dSprite t_Lan = t_Landing.GetComponent<tk2dSprite>();
        Color org = new Color( 1, 1, 1, 0 );
        Color val = new Color( 1, 1, 1, 1 );
        // Loops until the object is disabled or the coroutine is stopped; each fade is 51 steps of
        // two frames, so one fade-out and fade-in cycle takes about 204 frames plus the 0.2 second
        // wait.
        while ( true ) {
            yield return new WaitForSeconds( 0.2f );
            for ( int i = 0; i < 51; i++ ) {
                t_Lan.color = Color.Lerp( val, org, i * 0.02f );
                yield return 0;
                yield return 0;
            }
            for ( int i = 0; i < 51; i++ ) {
                t_Lan.color = Color.Lerp( org, val, i * 0.02f );
                yield return 0;
                yield return 0;
            }
        }
    }
}
