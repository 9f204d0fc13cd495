/*
 * Unity component exposing a reward's tk2d sprite and count text mesh; it has no logic of its own.
 */
using UnityEngine;

public class RewardItem : MonoBehaviour
{
    public tk2dSprite s_Reward;
    public tk2dTextMesh count_Reward;

}
