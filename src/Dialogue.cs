/*
 * Holds text, sprite, animation and click-target references plus a visibility flag, with no logic.
 */
using UnityEngine;

public class Dialogue : MonoBehaviour {
    public tk2dTextMesh text;
    public tk2dTextMesh name;
    public tk2dSprite icon;
    public AnimationPlay ani;
    public bool isShow;
    public GameObject s_Click;
}
