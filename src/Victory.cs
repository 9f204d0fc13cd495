using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Victory : MonoBehaviour
{
    public tk2dTextMesh textGold;
    public GameObject bottomVictory1;
    public GameObject textResult;
    public GameObject s_Light;
    public GameObject fire_Effect;
    public GameObject buttonNext;
    public GameObject buttonReturn;
    public GameObject achieveBottom;
    public GameObject achieve;
    public tk2dTextMesh t_Achieve;
    public tk2dTextMesh t_Level;
    public GameObject beginEffect;
    public GameObject endEffect;
    public Transform[] s_Levels;
    private Vector3[] m_OriginalPos;
    private Vector3 m_OriginalEulerAngles;
    private Vector3[] m_ToValues;

    public VictoryText[] victoryTexts;

    public GameObject frame;
    public Transform frame_Main;
    public Transform frame_Bottom;
    public Transform frame_Bar;

    public GameObject t_Gold;
    public tk2dSprite[] t_GoldCount;

    public GameObject buyProp;

    public Animator aniVictory;


    private IEnumerator FirstWin()
    {
        // Time.timeScale 0 pauses the battle, but this coroutine polls with "yield return 0",
        // which is per-frame, so it keeps running. WaitForSeconds would stall while paused.
        Time.timeScale = 0f;
        RoleDialogue[] roleDialogues = new RoleDialogue[1];
        RoleDialogue roleDialogue = new RoleDialogue();
        roleDialogue.role = Role.YuRou;
        roleDialogue.speaker = "雨柔";
        roleDialogue.content = "将军,成功清理吕布爪牙。据说技能商店开放了，我们快去看看吧！";
        roleDialogues[0] = roleDialogue;
        SceneManager.instance.plot.gameObject.SetActive(true);
        SceneManager.instance.plot.GuideWin(roleDialogues);
        while (true)
        {
            if (SceneManager.instance.plot.isEnd)
            {
                MainUI.Instance.FinishWinGuide();
                // BattleReturn is started by name, so it can be stopped by name, and the name must
                // match the method exactly.
                StartCoroutine("BattleReturn");
                break;
            }
            yield return 0;
        }
    }
    private IEnumerator SecondWin()
    {
        Time.timeScale = 0f;
        RoleDialogue[] roleDialogues = new RoleDialogue[1];
        RoleDialogue roleDialogue = new RoleDialogue();
        roleDialogue.role = Role.YuRou;
        roleDialogue.speaker = "雨柔";
        roleDialogue.content = "将军将军！子龙将军前来助阵了，咱们快去迎接他吧！";
        roleDialogues[0] = roleDialogue;
        SceneManager.instance.plot.gameObject.SetActive(true);
        SceneManager.instance.plot.GuideSecondWin(roleDialogues);
        while (true)
        {
            if (SceneManager.instance.plot.isEnd)
            {
                MainUI.Instance.FinishSecondWinGuide();
                MainUI.Instance.FinishUIGuideStep();
                StartCoroutine("BattleReturn");
                break;
            }
            yield return 0;
        }
    }
    private IEnumerator GuideChaTwo()
    {
        Time.timeScale = 0f;
        MainUI.Instance.ActiveChaTwo();
        SceneManager.instance.plot.gameObject.SetActive(true);
        SceneManager.instance.plot.GuideChaTwo();
        while (true)
        {
            if (SceneManager.instance.plot.isEnd)
            {
                StartCoroutine("BattleReturn");
                break;
            }
            yield return 0;
        }
    }
    private IEnumerator GuideDegreeNormal()
    {
        Time.timeScale = 0f;
        RoleDialogue[] roleDialogues = new RoleDialogue[1];
        RoleDialogue roleDialogue = new RoleDialogue();
        roleDialogue.role = Role.YuRou;
        roleDialogue.speaker = "雨柔";
        roleDialogue.content = "将军，普通模式开启啦，让我们迎接更加疯狂的挑战吧！";
        roleDialogues[0] = roleDialogue;
        SceneManager.instance.plot.gameObject.SetActive(true);
        // This reuses the second-win dialogue routine. Only the dialogue text differs from
        // SecondWin.
        SceneManager.instance.plot.GuideSecondWin(roleDialogues);
        MainUI.Instance.ActiveDegreeNormal();
        while (true)
        {
            if (SceneManager.instance.plot.isEnd)
            {
                StartCoroutine("BattleReturn");
                break;
            }
            yield return 0;
        }
    }
    /// <summary>
    /// The end of the result display: the win a tutorial step waits for shows its guide line (the
    /// first win, the second level at step 7, the last level of chapter one at step 9 and of the
    /// easy degree at step 10), which returns to the menu; any other win shows the buttons.
    /// </summary>
    private void ShowButtonsOrGuide()
    {
        MainUI ui = MainUI.Instance;
        if (ui.isWinGuide)
        {
            StartCoroutine("FirstWin");
        }
        else if (ui.isSecondWinGuide && ui.uiGuideFinish == 7 && ui.StageId == 2)
        {
            StartCoroutine("SecondWin");
        }
        else if (ui.uiGuideFinish == 9 && ui.StageId == 6)
        {
            StartCoroutine("GuideChaTwo");
        }
        else if (ui.uiGuideFinish == 10 && ui.StageId == 30)
        {
            StartCoroutine("GuideDegreeNormal");
        }
        else
        {
            ChangeButton();
        }
    }
    public void ChangeButton()
    {
        buttonNext.SetActive(true);
        buttonReturn.SetActive(true);
    }
    /// <summary>
    /// canClick acts as an input lock so that a second press within the 0.1 s click-sound delay is
    /// ignored. It is only restored if the coroutine reaches its end.
    /// </summary>
    private IEnumerator BattleReturn()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;
            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            // WaitForSeconds uses scaled time. The guide coroutines start this once their dialogue
            // has ended, and Plot sets timeScale back to 1 as it ends one, so the wait runs.
            yield return new WaitForSeconds(0.1f);

            MainUI.Instance.canClick = true;
            SceneManager.instance.ExitBattle();
        }
    }
    public void BattleNext()
    {
        Time.timeScale = 1f;
        // The stage id is held in the range 0..LevelCount. After the last level, "next" reloads it.
        MainUI.Instance.StageId=Mathf.Clamp(MainUI.Instance.StageId+1, 0, MainUI.LevelCount);
        MainUI.Instance.LoadBattle();
    }
    private IEnumerator GoToSkill()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;
            // timeScale is restored before the wait, so the 0.1 s delay can elapse even if a guide
            // paused the game.
            Time.timeScale = 1f;
            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
            yield return new WaitForSeconds(0.1f);
            MainUI.Instance.canClick = true;
            MainUI.Instance.SendMessage("BattleToSkill", SendMessageOptions.DontRequireReceiver);
        }
    }
    private void OnEnable()
    {
        textResult.SetActive(false);
        achieveBottom.SetActive(false);
        beginEffect.SetActive(false);
        if (SceneManager.instance.audio.isPlaying)
        {
            SceneManager.instance.audio.Stop();
        }
        SoundManager._SoundManager.PlaySound(SoundType.BattleVictory, 1f);
        s_Light.SetActive(false);
        // Started by name so that disabling the object stops it, and the next OnEnable restarts it
        // from the beginning.
        StartCoroutine("Lighting");
        // The victory animation plays at double speed.
        aniVictory.speed = 2f;
        MainUI.Instance.FinishLevelDialogue(MainUI.Instance.StageId);
       
        Umeng.GA.FinishLevel(SceneManager.instance.iLevel.ToString());
    }
    private IEnumerator Lighting()
    {
        yield return new WaitForSeconds(0.8f);
        fire_Effect.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        s_Light.SetActive(true);
        Color opaque = new Color(1f,1f,1f,1f);
        Color clear = new Color(1f,1f,1f,0f);
        for (int i = 0; i < 21; i++)
        {
            // i runs from 0 to 20, so the blend goes 0, 0.05 … 1.0. The light fades in over 21
            // frames and ends fully opaque.
            s_Light.GetComponent<tk2dSprite>().color = Color.Lerp(clear, opaque, i * 0.05f);
            yield return 0;
        }

        // The first-win guide step is completed only once the light has fully faded in.
        if (MainUI.Instance.FristWinGuide)
        {
            MainUI.Instance.FinishUIGuideStep();
            MainUI.Instance.FinishFristWinGuide();
        }

        StartCoroutine("BeVictoryDisplay");
        // The light spins by -0.5° each frame until the object is disabled. The speed depends on
        // frame rate, for example 30°/s at 60 fps.
        while (true)
        {
            s_Light.transform.Rotate(0, 0, -0.5f);
            yield return 0;
        }
    }
    /// <summary>
    /// One victory text a condition of the battle: no gold lost, no monster let through, no revive
    /// used. Each one met is a star, and a won level has at least one. The result is saved first,
    /// then the texts, the stars and the gold won show, and the buttons last.
    /// </summary>
    private IEnumerator BeVictoryDisplay()
    {
        bool[] results = new bool[] { SceneManager.instance.lostGold == 0, SceneManager.instance.isHitBoss, SceneManager.instance.iUseReborn == 0 };
        int stars = 0;
        for (int i = 0; i < results.Length; i++)
        {
            if (results[i])
            {
                stars++;
            }
        }
        stars = Mathf.Clamp(stars, 1, 3);
        int gold = Controller.Instance.totalGold;
        MainUI.Instance.SaveLevelResult(MainUI.Instance.StageId, stars, gold);
        t_Level.text = MainUI.Instance.StageId.ToString();
        textGold.text = MainUI.Instance.GetGoldCount().ToString();
        textResult.SetActive(true);
        for (int i = 0; i < victoryTexts.Length; i++)
        {
            victoryTexts[i].s_Right.SetActive(results[i]);
            victoryTexts[i].s_Wrong_R.SetActive(!results[i]);
            victoryTexts[i].s_Wrong_L.SetActive(!results[i]);
            yield return new WaitForSeconds(0.3f);
        }
        for (int i = 0; i < s_Levels.Length; i++)
        {
            s_Levels[i].gameObject.SetActive(i < stars);
            yield return new WaitForSeconds(0.2f);
        }
        string count = gold.ToString();
        for (int i = 0; i < t_GoldCount.Length; i++)
        {
            t_GoldCount[i].gameObject.SetActive(i < count.Length);
            if (i < count.Length)
            {
                t_GoldCount[i].SetSprite("Num" + count[i]);
            }
        }
        t_Gold.SetActive(true);
        ShowButtonsOrGuide();
    }
}
