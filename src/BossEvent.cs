/*
 * Turns a step number into a step effect on two feet: 1 fires feet 0 and 2, 2 fires feet 1 and 3,
 * any other number does nothing.
 */
using UnityEngine;

public class BossEvent : MonoBehaviour
{

    public BossFoot[] feet;
    //腿回调
    private void StepAniClip(int stepNum)
    {
        switch (stepNum)
        {
            case 1:
                feet[0].StepEffect();
                feet[2].StepEffect();
                break;
            case 2:
                feet[1].StepEffect();
                feet[3].StepEffect();
                break;
            default:
                break;
        }
    }

}
