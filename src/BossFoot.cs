/*
 * Places an effect fetched from EffectsManager at this foot's ground point, keeping the ground's x
 * and y but fixing z at -4.2.
 */
using UnityEngine;

public class BossFoot : MonoBehaviour
{
    //脚类型
    public StepType tStepType;
    //是否在下降
    private bool isDown;
    //是否在上升
    private bool isUp = false;
    //抖动力量
    private float shakeStrength;
    //上升最大偏移量
    public float maxOffset;
    //初始偏移量
    public float oriOffset;
    //特效
    private GameObject tStepEffect;
    public Transform ground;
    //腿父对象transform
    public Transform parent;

    //转角的旋转角度
    private float degreeEulerAngleZ;


    public void StepEffect()
    {
        // tStepEffect keeps only the most recent effect, so each call replaces the previous
        // reference.
        tStepEffect = EffectsManager.tThis.GetEffect(EffectType.BossStep);
        tStepEffect.transform.position = new Vector3(ground.position.x, ground.position.y, -4.2f);
        tStepEffect.SetActive(true);
    }


}
