/*
 * Drives the achievement screen: each time the panel is enabled it fills its item slots from
 * MainUI's achievement list, and RewardDisplay shows a popup with a reward's icon and amount. When
 * the UI guide is at step 4, a chain of steps takes over. GuideAchieve highlights the first item
 * and its receive button, and a click runs GuideReceiveReward. GuideTrunBack then points at the
 * return button, and GuideReturnBack closes the guide and goes back to player selection. Each
 * guide step rewires the same b_Guide button's target message to the next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPanelAchieve : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the most recently awakened panel, so other scripts can reach it through this
    /// static field.
    /// </summary>
    public static UIPanelAchieve _Instance;
    public AchieveItem[] items;

    public GameObject reward_Tip;
    public tk2dTextMesh rewardDesc;
    public tk2dSprite rewardIcon;

    public GameObject achieve_Main;//成就面板上的item s
    
    //Guide
    public GameObject guideFrame;
    public GameObject b_Guide;
    public GuideHand guideHand;

    void Awake() {
        _Instance = this;
    }

    void Start() {
        // The layout was built for a height/width ratio near 1.78, and outside ±0.05 the panel's y
        // and the scroll limit move linearly with the ratio. For example, at a ratio of 1.5, y
        // becomes 2.64*1.5-6.1 = -2.14 and yMax becomes 34.5-5.36*1.5 = 26.46.
        if (Mathf.Abs((float)Screen.height / (float)Screen.width - 1.78f) > 0.05f) {
            achieve_Main.transform.localPosition = new Vector3(-5, 2.64f * ((float)Screen.height / (float)Screen.width) - 6.1f, -5);
            achieve_Main.GetComponent<tk2dUIScrollableArea>().yMax = -5.36f * ((float)Screen.height / (float)Screen.width) + 34.5f;          
        }
    }

    IEnumerator ReturnBack() {
        // canClick blocks a second return from starting while one is already waiting out the
        // sound delay; it is set back to true before this panel hides itself.
        if (MainUI.Instance.canClick) {
            MainUI.Instance.canClick = false;
            SoundManager._SoundManager.PlaySound(SoundType.ButtonReturn);
            yield return new WaitForSeconds(0.1f);
            UIMainManager.Instance.playerSelect.gameObject.SetActive(true);
            MainUI.Instance.curPanel = UIMainManager.Instance.playerSelect.gameObject;
            MainUI.Instance.panelForBack = UIMainManager.Instance.playerSelect.gameObject;
            MainUI.Instance.canClick = true;
            gameObject.SetActive(false);
        }
    }

    void OnEnable() {
        InitAchievement();
        int guideID = MainUI.Instance.uiGuideFinish;
        switch (guideID) {
            case 4://引导进入成就界面查看成就
                StartCoroutine("GuideAchieve");
                break;
        }
    }

    /// <summary>
    /// Pairs achievements with items by index, so items needs at least as many slots as the list
    /// has entries; slots past the end of the list keep whatever data they had before.
    /// </summary>
    public void InitAchievement() {
        List<AchievementPro> achievements = MainUI.Instance.GetAchievements();
        for (int i = 0; i < achievements.Count; i++) {
            items[i].achievementPro = achievements[i];
            items[i].InitItem();
        }
    }

    public void RewardDisplay(Reward reward) {
        rewardDesc.text = "获得    x" + reward.rewardNum;
        // Any reward type other than Gold, SpeSkill and Drumstick falls back to the Shield sprite.
        switch (reward.rewardType) {
            case RewardType.Gold:
                rewardIcon.SetSprite("Gold2");
                break;
            case RewardType.SpeSkill:
                rewardIcon.SetSprite("SpeAttack");
                break;
            case RewardType.Drumstick:
                rewardIcon.SetSprite("Drumstick");
                break;
            default:
                rewardIcon.SetSprite("Shield");
                break;
        }
        reward_Tip.SetActive(true);
    }

    IEnumerator GuideAchieve() {
        guideFrame.SetActive(true);
        b_Guide.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        b_Guide.SetActive(true);
        //指引领取 成就1 领取奖励
        b_Guide.transform.localPosition = new Vector3(items[0].transform.position.x - 20, items[0].transform.position.y, 0);
        b_Guide.transform.localScale = new Vector3(8.5f, 2.5f, 1);
        yield return new WaitForSeconds(2);
        b_Guide.transform.localPosition = new Vector3(items[0].b_Receive.transform.position.x - 20, items[0].b_Receive.transform.position.y, 0);
        b_Guide.transform.localScale = new Vector3(2.7f, 1f, 1f);
        // The button is disabled while its target and message change, and is enabled only once
        // they point at GuideReceiveReward, so a click reaches the new handler.
        b_Guide.GetComponent<tk2dButton>().enabled = false;
        guideHand.gameObject.SetActive(true);
        guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        Vector3 handPos = new Vector3(items[0].b_Receive.transform.position.x - 20, items[0].b_Receive.transform.position.y, guideHand.transform.localPosition.z);
        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideReceiveReward";
        b_Guide.GetComponent<tk2dButton>().enabled = true;
    }

    void GuideReceiveReward() {
        // DontRequireReceiver lets the guide carry on even if nothing on item 0 handles
        // ReceiveReward.
        items[0].SendMessage("ReceiveReward", SendMessageOptions.DontRequireReceiver);
        MainUI.Instance.FinishUIGuideStep();
        guideHand.StopGuide();
        guideHand.gameObject.SetActive(false);
        StartCoroutine("GuideTrunBack");
    }

    IEnumerator GuideTrunBack() {
        b_Guide.transform.localPosition = new Vector3(UIMainManager.Instance.b_Return.position.x - 20, UIMainManager.Instance.b_Return.position.y, 0);
        b_Guide.transform.localScale = new Vector3(2.5f, 1f, 1f);
        b_Guide.GetComponent<tk2dButton>().enabled = false;
        guideHand.gameObject.SetActive(true);
        guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        Vector3 handPos = new Vector3(UIMainManager.Instance.b_Return.position.x - 20, UIMainManager.Instance.b_Return.position.y, guideHand.transform.localPosition.z);
        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        // Waits one frame before wiring the button to GuideReturnBack, so the handler is not
        // swapped in the same frame as the receive click.
        yield return 0;
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideReturnBack";
        b_Guide.GetComponent<tk2dButton>().enabled = true;
    }

    void GuideReturnBack() {
        guideHand.StopGuide();
        guideHand.gameObject.SetActive(false);
        guideFrame.SetActive(false);
        // ReturnBack does nothing if MainUI's canClick is already false.
        StartCoroutine("ReturnBack");
    }
}
