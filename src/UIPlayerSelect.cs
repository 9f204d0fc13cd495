/*
 * Runs the character-select screen. Each time the screen is enabled, Init refreshes the badges,
 * lays out the five character models in a three-slot carousel, then shows the day reward and
 * discount pop-ups and the guide step chosen by MainUI.Instance.uiGuideFinish. Button handlers are
 * coroutines started by name, many of them through tk2dButton messages, and they share
 * MainUI.Instance.canClick as an input lock that is released when the step ends. The arrow buttons
 * rotate shownPlayers and keep curPlayerIndex within 0..4, and UpdateLedInside then shows the
 * attack or property panel for that index. Each guide step moves the b_Guide overlay onto a target
 * button and points its click message at the method that starts the next step. Purchases call
 * MainUI.Instance.Pay with the name of a callback coroutine that grants the item and releases the
 * lock.
 */
using UnityEngine;
using System.Collections;
public class UIPlayerSelect : MonoBehaviour
{
    /// <summary>
    /// Panels opened by the Goto coroutines. Each Goto opens its panel and then disables this
    /// screen, so OnEnable and Init run again when the player comes back.
    /// </summary>
    public GameObject panel_Partner;
    public GameObject panel_SelectLevel;
    public GameObject panel_Skill;
    public GameObject panel_Shop;
    public GameObject panel_Landing;
    public GameObject panel_Setting;

    //left right player
    public GameObject[] arrPlayerShow;

    /// <summary>
    /// Container moved only by DragMove, which slides it to a given local position.
    /// </summary>
    public Transform playerContas;

    //当前显示的武将
    public int  curPlayerIndex;

    /// <summary>
    /// The five character models, indexed 0..4. InitPlayerModel works modulo 5 and the carousel
    /// wraps between 0 and 4, so this array must hold at least five entries.
    /// </summary>
    public Transform[] players;
    GameObject curPlayerObject;
    /// <summary>
    /// Carousel slots: 0 is left, 1 is centre, 2 is right. InitPlayerModel builds them, and
    /// GetLeftPlayer and GetRightPlayer rotate them. Only the centre model stays active between
    /// slides.
    /// </summary>
    Transform[] shownPlayers;

    //illustration
    LedType ledType;

    /// <summary>
    /// Moved between ledAttackPos and ledPropertyPos by the TurnTo coroutines.
    /// </summary>
    public Transform ledInside;

    /// <summary>
    /// playersAttack and playersProperty are the two views of the info panel. They are both active
    /// only while a slide between them is running.
    /// </summary>
    public GameObject playersAttack;
    /// <summary>
    /// One object per character, indexed by curPlayerIndex. curAttackShow remembers the active one
    /// so that UpdateLedInside can hide it before it shows the next.
    /// </summary>
    public GameObject[] attackShowPlayers;
    GameObject curAttackShow;

    public GameObject playersProperty;
    /// <summary>
    /// Init and ZFAppear poll this panel's activeSelf and wait until the player closes it.
    /// </summary>
    public UIDayReward uiDayReward;

    public GameObject bottom_Led;
    public GameObject bottom_Left;
    public GameObject bottom_Lower;
    public GameObject bottom_Right;
    public GameObject cs_cj;
    public GameObject effect_Player;
    public GameObject ui_Upper;
    public GameObject text_Bottom;
    public GameObject text_1;

    /// <summary>
    /// Guide text lines that TextDisPlay reveals one by one.
    /// </summary>
    public tk2dTextMesh[] arrText_1;
    /// <summary>
    /// Holds the line most recently passed to guideLili.BeginGuide.
    /// </summary>
    string guideText;

    public RandomName randomName;

    public GameObject button_L;
    public GameObject button_R;
    public GameObject light_Up;
    /// <summary>
    /// A single overlay button reused by every guide step. Each step sets its position, scale,
    /// targetObject and messageName, and keeps its tk2dButton disabled until the hand is in place.
    /// </summary>
    public GameObject b_Guide;
    public GuideHand guideHand;
    public Transform b_Battle;
    public Transform b_Skill;
    public Transform b_Partner;
    public GameObject guideFrame;
    public GameObject s_Black;
    public Transform b_Achi;
    public Transform b_Change;


    public GameObject panel_EndLess;

    //change
    public Transform t_Change;
    //成就
    public Transform t_Achi;
    //排行榜
    public Transform t_Rank;
    //成就变化
    public GameObject achieveChange;
    public tk2dTextMesh achicount;
    public KidPackage_Tips kidPackage_Tips;
    public GameObject packageTips;
    public GameObject[] buyPackage_Tips;
    /// <summary>
    /// The value -1 means no kid package is offered. Values 0..2 choose the badge sprite, the tool
    /// type passed to Pay and the shop item granted. The confirm and finish coroutines read the
    /// value stored here.
    /// </summary>
    int kidPackageIndex;
    public GameObject speDiscountTips;
    public GameObject speDiscountShow;
    public tk2dSprite s_KidPackage;
    public GameObject package;
    public GameObject kidPackage;
    public GameObject cardDraw;
    public GameObject SpeDisPackage;
    /// <summary>
    /// Price tags for the first four characters, toggled by UpdatePlayerPrice.
    /// </summary>
    public GameObject[] player_Price;
    public GameObject skillRedPoint;
    public GameObject drawRedPoint;
    public GameObject rankRedPoint;

    /// <summary>
    /// Carousel local positions. The left and right neighbours sit 10 units from the centre, and
    /// the two models that are not in view are parked at hiddenPos.
    /// </summary>
    Vector3 leftPos = new Vector3(-10f,0,0);
    Vector3 centerPos = Vector3.zero;
    Vector3 rightPos = new Vector3(10, 0, 0);
    Vector3 hiddenPos = new Vector3(-30, 0, 0);
    /// <summary>
    /// ledInside sits at ledAttackPos for the attack view and 5 units to the left for the property
    /// view.
    /// </summary>
    Vector3 ledAttackPos = Vector3.zero;
    Vector3 ledPropertyPos = new Vector3(-5, 0, 0);
    /// <summary>
    /// Started by string name, so the whole screen setup, including the guide and pop-ups, runs
    /// again every time this object is re-enabled.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine("Init");
    }

    /// <summary>
    /// Hides the purchase pop-ups, which a finish coroutine can leave active if the screen was
    /// disabled during its one-second wait.
    /// </summary>
    void SetDisable()
    {
        packageTips.SetActive(false);
        speDiscountShow.SetActive(false);
    }

    /// <summary>
    /// Everything before the switch is synchronous, so the badges, carousel and package sprite are
    /// correct before any pop-up or guide appears. The coroutine then waits on pop-ups by polling
    /// activeSelf each frame.
    /// </summary>
    IEnumerator Init()
    {
        //判断等级，是否开放免费抽卡和技能点升级,绘制开场动画
        UIMainManager.Instance.showType = ShowType.Player;

        // These calls read MainUI state only, so their relative order does not matter. All of them
        // must run before the guide, which may hide some of the same objects.
        UpdateAchievement();

        InitPlayerModel();

        UpdateKidPackage();   

        //界面启动检测
        SetDisable();

        SkillPoint();

        DrawPoint();

        RankPoint();

        //按钮指引OR文字指引
        switch (MainUI.Instance.uiGuideFinish)
        {
            // The guide progress value selects the step. 0 is the typed intro and 1 is the naming
            // and HUD reveal; neither shows the day reward first. Every value from 2 upward first
            // shows the day reward and then the discount tips, and only after both close does it
            // start its guide step.
            case 0:
                StartCoroutine("TextDisPlay");
                break;
            case 1:
                StartCoroutine("ZFAppear");
                break;
            case 2:
                //第一关结束到武将页
                DayRewardDisplay();
                // tips
                while (uiDayReward.gameObject.activeSelf)
                    yield return 0;

                {
                    // On the Lanretix channel the discount tips appear only when the random roll
                    // passes and CanShellFrame returns true. On every other channel they always
                    // appear. Each wait loop blocks until the player closes the tips.
                    ChannelType channel = MainUI.Instance.tChannelType;
                    switch (channel)
                    {
                        case ChannelType.Lanretix:
                            {
                                // Random.Range(0f, 1f) returns a float from 0 to 1, so a roll of
                                // 0.7 shows the tips and 0.3 skips them, about half the time.
                                if (Random.Range(0f, 1f) > 0.5f && MainUI.Instance.CanShellFrame())
                                {
                                    speDiscountTips.gameObject.SetActive(true);
                                    while (speDiscountTips.gameObject.activeSelf)
                                        yield return 0;
                                }
                            }
                            break;
                        default:
                            {
                                speDiscountTips.gameObject.SetActive(true);
                                while (speDiscountTips.gameObject.activeSelf)
                                    yield return 0;
                            }
                            break;
                    }
                }
                // The guide starts only after both pop-ups have closed, so its dark overlay never
                // covers them.
                StartCoroutine("FirstBattle");
                break;
            case 3:
                // Runs the same pop-up sequence as the previous case, then the skill-upgrade
                // guide.
                DayRewardDisplay();
                while (uiDayReward.gameObject.activeSelf)
                    yield return 0;

                {
                    ChannelType channel = MainUI.Instance.tChannelType;
                    switch (channel)
                    {
                        case ChannelType.Lanretix:
                            {
                                if (Random.Range(0f, 1f) > 0.5f && MainUI.Instance.CanShellFrame())
                                {
                                    speDiscountTips.gameObject.SetActive(true);
                                    while (speDiscountTips.gameObject.activeSelf)
                                        yield return 0;
                                }
                            }
                            break;
                        default:
                            {
                                speDiscountTips.gameObject.SetActive(true);
                                while (speDiscountTips.gameObject.activeSelf)
                                    yield return 0;
                    }
                            break;
                    }
                }
                // UpgradeSkill shows a guide line first and then points at the skill button.
                StartCoroutine("UpgradeSkill");
                break;
            case 4:
                DayRewardDisplay();
                while (uiDayReward.gameObject.activeSelf)
                    yield return 0;

                {
                    ChannelType channel = MainUI.Instance.tChannelType;
                    switch (channel)
                    {
                        case ChannelType.Lanretix:
                            {
                                if (Random.Range(0f, 1f) > 0.5f && MainUI.Instance.CanShellFrame())
                                {
                                    speDiscountTips.gameObject.SetActive(true);
                                    while (speDiscountTips.gameObject.activeSelf)
                                        yield return 0;
                                }
                            }
                            break;
                        default:
                            {
                                speDiscountTips.gameObject.SetActive(true);
                                while (speDiscountTips.gameObject.activeSelf)
                                    yield return 0;
                            }
                            break;
                    }
                }
                // Runs the achievement guide after the pop-ups.
                StartCoroutine("Achieve");
                break;
            // Both values run the partner guide. The value advances outside this class, since
            // Partner itself never calls FinishUIGuideStep.
            case 5:
            case 6:
                DayRewardDisplay();
                while (uiDayReward.gameObject.activeSelf)
                    yield return 0;

                {
                    ChannelType channel = MainUI.Instance.tChannelType;
                    switch (channel)
                    {
                        case ChannelType.Lanretix:
                            {
                                if (Random.Range(0f, 1f) > 0.5f && MainUI.Instance.CanShellFrame())
                                {
                                    speDiscountTips.gameObject.SetActive(true);
                                    while (speDiscountTips.gameObject.activeSelf)
                                        yield return 0;
                                }
                            }
                            break;
                        default:
                            {
                                speDiscountTips.gameObject.SetActive(true);
                                while (speDiscountTips.gameObject.activeSelf)
                                    yield return 0;
                            }
                            break;
                    }
                }
                StartCoroutine("Partner");
                break;
            case 7:
                DayRewardDisplay();
                while (uiDayReward.gameObject.activeSelf)
                    yield return 0;

                {
                    ChannelType channel = MainUI.Instance.tChannelType;
                    switch (channel)
                    {
                        case ChannelType.Lanretix:
                            {
                                if (Random.Range(0f, 1f) > 0.5f && MainUI.Instance.CanShellFrame())
                                {
                                    speDiscountTips.gameObject.SetActive(true);
                                    while (speDiscountTips.gameObject.activeSelf)
                                        yield return 0;
                                }
                            }
                            break;
                        default:
                            {
                                speDiscountTips.gameObject.SetActive(true);
                                while (speDiscountTips.gameObject.activeSelf)
                                    yield return 0;
                            }
                            break;
                    }
                }
                // Starts the second pointer to the battle button. It resets the hand rotation that
                // the earlier steps left behind.
                StartCoroutine("SecondBattle");
                break;
            case 8:
                DayRewardDisplay();
                while (uiDayReward.gameObject.activeSelf)
                    yield return 0;

                {
                    ChannelType channel = MainUI.Instance.tChannelType;
                    switch (channel)
                    {
                        case ChannelType.Lanretix:
                            {
                                if (Random.Range(0f, 1f) > 0.5f && MainUI.Instance.CanShellFrame())
                                {
                                    speDiscountTips.gameObject.SetActive(true);
                                    while (speDiscountTips.gameObject.activeSelf)
                                        yield return 0;
                                }
                            }
                            break;
                        default:
                            {
                                speDiscountTips.gameObject.SetActive(true);
                                while (speDiscountTips.gameObject.activeSelf)
                                    yield return 0;
                            }
                            break;
                    }
                }
                // The guide points at the right arrow, and its click moves the carousel.
                StartCoroutine("GuideUnLockZY");
                break;
            // Values past the last guide step show only the pop-ups, with no guide.
            default:
                DayRewardDisplay();
                while (uiDayReward.gameObject.activeSelf)
                    yield return 0;

                {
                    ChannelType channel = MainUI.Instance.tChannelType;
                    switch (channel)
                    {
                        case ChannelType.Lanretix:
                            {
                                if (Random.Range(0f, 1f) > 0.5f && MainUI.Instance.CanShellFrame())
                                {
                                    speDiscountTips.gameObject.SetActive(true);
                                    while (speDiscountTips.gameObject.activeSelf)
                                        yield return 0;
                                }
                            }
                            break;
                        default:
                            {
                                speDiscountTips.gameObject.SetActive(true);
                                while (speDiscountTips.gameObject.activeSelf)
                                    yield return 0;
                            }
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Hands curPlayerIndex to MainUI. InitPlayerModel reads its starting index back from
    /// GetCurPlayer on the next enable.
    /// </summary>
    void OnDisable()
    {
        ChangeSelect();
    }

    /// <summary>
    /// SkillPoint, DrawPoint and RankPoint each copy one MainUI status flag onto one badge. They
    /// are public so that other screens can refresh the badges.
    /// </summary>
    public void SkillPoint()
    {
        bool status=MainUI.Instance.GetSkillGoldStatus();

        skillRedPoint.SetActive(status);
    }

    public void DrawPoint()
    {
        bool status = MainUI.Instance.GetFreeDraw();
        drawRedPoint.SetActive(status);
    }

    public void RankPoint()
    {
        bool status = MainUI.Instance.GetRankStatus();
        rankRedPoint.SetActive(status);
    }

    /// <summary>
    /// Reads the offered package index from MainUI and updates the package badge to match.
    /// </summary>
    void UpdateKidPackage()
    {
        kidPackageIndex = MainUI.Instance.GetKidpackageIndex();
        // -1 hides the badge. 0..2 pick a sprite. Any other value shows the badge with whatever
        // sprite it already had.
        if (kidPackageIndex == -1)
        {
            kidPackage.SetActive(false);
        }
        else
        {
            kidPackage.SetActive(true);
            switch (kidPackageIndex)
            {
                case 0:
                    s_KidPackage.SetSprite("B_KidPackage_1");
                    break;
                case 1:
                    s_KidPackage.SetSprite("B_KidPackage_2");
                    break;
                case 2:
                    s_KidPackage.SetSprite("B_KidPackage_3");
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Reads the pending achievement count and updates the badge.
    /// </summary>
    public void UpdateAchievement()
    {
        int count = MainUI.Instance.GetAchieveChange();
        AchievementChange(count);
    }

    /// <summary>
    /// A count above zero shows the badge with the number. Zero or a negative count hides it.
    /// </summary>
    public void AchievementChange(int count)
    {
        if (count > 0)
        {
            achieveChange.SetActive(true);
            achicount.text = count.ToString();
        }
        else
        {
            achieveChange.SetActive(false);
        }
    }

    /// <summary>
    /// Public so that it can be called apart from OnDisable to store the current selection.
    /// </summary>
    public void ChangeSelect()
    {
        MainUI.Instance.ChangeCurPlayer(curPlayerIndex);
    }

    /// <summary>
    /// All of the Goto methods share one pattern. They check and clear MainUI.Instance.canClick as an input lock,
    /// wait 0.1 s for the click sound, open the target panel, record it in curPanel and panelForBack, release the
    /// lock, and then disable this screen. The lock is released before this screen is disabled
    /// because disabling it stops its coroutines.
    /// </summary>
    IEnumerator GotoSelectParter()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            yield return new WaitForSeconds(0.1f);

            SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1);

            panel_Partner.SetActive(true);

            MainUI.Instance.curPanel = panel_Partner;
            MainUI.Instance.panelForBack = panel_Partner;

            MainUI.Instance.canClick = true;

            gameObject.SetActive(false);

        }
    }
    IEnumerator GotoSelectLevel()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            yield return new WaitForSeconds(0.1f);

            SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1);

            panel_SelectLevel.SetActive(true);

            MainUI.Instance.curPanel = panel_SelectLevel;
            MainUI.Instance.panelForBack = panel_SelectLevel;

            MainUI.Instance.canClick = true;

            gameObject.SetActive(false);

        }
    }

    IEnumerator GotoUpgradeSkill()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            yield return new WaitForSeconds(0.1f);

            SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1);


            panel_Skill.SetActive(true);

            MainUI.Instance.curPanel = panel_Skill;

            MainUI.Instance.panelForBack = panel_Skill;

            MainUI.Instance.canClick = true;

            gameObject.SetActive(false);

        }
    }

    IEnumerator GotoShop()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            yield return new WaitForSeconds(0.1f);

            SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1);


            panel_Shop.SetActive(true);

            MainUI.Instance.curPanel = panel_Shop;
            MainUI.Instance.panelForBack = panel_Shop;

            MainUI.Instance.canClick = true;

            gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Unlike the other Goto methods, this one does not update curPanel or panelForBack.
    /// </summary>
    IEnumerator ReturnBack()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            yield return new WaitForSeconds(0.1f);

            SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1);

            panel_Landing.SetActive(true);


            MainUI.Instance.canClick = true;
            

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the other Goto coroutines, this one opens its panel on top: the screen stays enabled
    /// and curPanel and panelForBack are left unchanged. DisplaySetting runs after the panel is
    /// activated.
    /// </summary>
    IEnumerator GotoSetting()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            yield return new WaitForSeconds(0.1f);

            panel_Setting.SetActive(true);

            panel_Setting.GetComponent<UISetting>().DisplaySetting();

            MainUI.Instance.canClick = true;
        }
    }

    /// <summary>
    /// Opens the endless panel on top of this screen, without changing curPanel or disabling this
    /// screen.
    /// </summary>
    IEnumerator GotoEndLess()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            yield return new WaitForSeconds(0.1f);

            panel_EndLess.SetActive(true);

            MainUI.Instance.canClick = true;
        }
    }

    /// <summary>
    /// When GetDay returns 0 the panel is not activated here, so the callers' wait loops pass at
    /// once unless the panel was already open.
    /// </summary>
    void DayRewardDisplay()
    {
        int day = MainUI.Instance.GetDay();

        if (day != 0)
        {
            uiDayReward.gameObject.SetActive(true);
            uiDayReward.DayRewards(day);
        }
    }

    /// <summary>
    /// Opens the draw panel from UIMainManager on top of this screen. This screen stays enabled.
    /// </summary>
    IEnumerator Draw()
    {
        //抽将
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            yield return new WaitForSeconds(0.1f);

            UIMainManager.Instance.panel_Draw.SetActive(true);

            MainUI.Instance.canClick = true;

        }
    }

    //显示武将的界面
    public void ButtonLeft()
    {
        // The lock is taken here and released at the end of GetLeftPlayer, so taps during the
        // 10-frame slide are ignored.
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
            StartCoroutine("GetLeftPlayer");
        }
    }

    /// <summary>
    /// For 10 frames, i/10 runs from 0.1 to 1.0, sliding the left model to the centre and the
    /// centre model to the right. Afterwards the slots shift right and a new left neighbour is
    /// loaded. For example, with curPlayerIndex 0 the index becomes 4 and the new left model is
    /// index 3.
    /// </summary>
    IEnumerator GetLeftPlayer()
    {
        shownPlayers[0].gameObject.SetActive(true);

        for (int i = 1; i < 11; i++)
        {
            shownPlayers[0].localPosition = Vector3.Lerp(leftPos, centerPos, i / 10.0f);

            shownPlayers[1].localPosition = Vector3.Lerp(centerPos, rightPos, i / 10.0f);

            yield return 0;
        }
        // Wraps downward: 0 becomes 4, and any other index decreases by 1.
        if (curPlayerIndex != 0)
        {
            curPlayerIndex--;
        }
        else
        {
            curPlayerIndex += 4;
        }
        // The old right model leaves the view, so it is parked at hiddenPos and deactivated before
        // the slots shift.
        shownPlayers[2].localPosition = hiddenPos;
        shownPlayers[2].gameObject.SetActive(false);
        shownPlayers[2] = shownPlayers[1];
        shownPlayers[1] = shownPlayers[0];

        // After the shift, slot 2 holds the old centre model at rightPos. It is deactivated so
        // that only the centre model stays visible.
        shownPlayers[2].gameObject.SetActive(false);
        int newIndex;
        // The new left neighbour is the index below the current one, wrapping 0 to 4. For example,
        // curPlayerIndex 2 gives 1.
        if (curPlayerIndex != 0)
        {
            newIndex = curPlayerIndex - 1;
        }
        else
        {
            newIndex = 4;
        }
        // Placed at leftPos but left inactive. The next left slide activates it.
        shownPlayers[0] = players[newIndex];
        shownPlayers[0].localPosition = leftPos;

        // Refreshes the info panel for the new index before the lock is released.
        UpdateLedInside();

        MainUI.Instance.canClick = true;
    }

    /// <summary>
    /// Mirrors GetLeftPlayer: the right model slides to the centre and the centre model slides left
    /// over 10 frames. For example, curPlayerIndex 3 becomes 4, and the new right neighbour wraps
    /// to index 0.
    /// </summary>
    IEnumerator GetRightPlayer()
    {
        shownPlayers[2].gameObject.SetActive(true);

        for (int i = 1; i < 11; i++)
        {
            shownPlayers[1].localPosition = Vector3.Lerp(centerPos, leftPos, i / 10.0f);

            shownPlayers[2].localPosition = Vector3.Lerp(rightPos, centerPos, i / 10.0f);

            yield return 0;
        }


        // Wraps upward: 4 becomes 0, and any other index increases by 1.
        if (curPlayerIndex != 4)
        {
            curPlayerIndex++;
        }
        else
        {
            curPlayerIndex -= 4;
        }

        // The old left model leaves the view, so it is parked and deactivated before the slots
        // shift left.
        shownPlayers[0].localPosition = hiddenPos;
        shownPlayers[0].gameObject.SetActive(false);
        shownPlayers[0] = shownPlayers[1];
        shownPlayers[1] = shownPlayers[2];

        // Slot 0 now holds the old centre model at leftPos. It is hidden so that only the centre
        // model stays active.
        shownPlayers[0].gameObject.SetActive(false);
        int newIndex;
        if (curPlayerIndex != 4)
        {
            newIndex = curPlayerIndex + 1;
        }
        else
        {
            newIndex = 0;
        }
        // The new right model is placed at rightPos but stays inactive until the next right slide.
        shownPlayers[2] = players[newIndex];
        shownPlayers[2].localPosition = rightPos;
        UpdateLedInside();

        MainUI.Instance.canClick = true;
    }

    /// <summary>
    /// The lock is released at the end of GetRightPlayer. GuideSelectZY also calls this, so the
    /// guided tap goes through the same lock check.
    /// </summary>
    public void ButtonRight()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
            StartCoroutine("GetRightPlayer");
        }
    }

    /// <summary>
    /// t grows by 0.1 each frame, so the move takes about 10 frames. Vector3.Lerp clamps t, so a
    /// final step that passes 1 still lands exactly on target.
    /// </summary>
    IEnumerator DragMove(Vector3 target)
    {
        Vector3 start = playerContas.localPosition;

        float t = 0;


        while (t <= 1)
        {
            t += 0.1f;

            playerContas.localPosition = Vector3.Lerp(start, target, t);

            yield return 0;
        }

    }

    /// <summary>
    /// Builds the carousel around the stored index. For example, with index 3 the centre is 3, the
    /// right is (3+1)%5 = 4 and the left is (3+4)%5 = 2, while 0 and 1 are hidden. Adding 4 instead
    /// of subtracting 1 keeps the modulo result from going negative.
    /// </summary>
    public void InitPlayerModel()
    {
        curPlayerIndex = MainUI.Instance.GetCurPlayer();

        // Recreated on every enable, so slot contents left over from earlier slides are discarded.
        shownPlayers = new Transform[3];

        players[curPlayerIndex].localPosition = centerPos;
        players[curPlayerIndex].gameObject.SetActive(true);

        shownPlayers[1] = players[curPlayerIndex];

        // The neighbours are positioned but kept inactive. Only the centre model is visible until
        // a slide starts.
        players[(curPlayerIndex + 1) % 5].localPosition = rightPos;
        players[(curPlayerIndex + 1) % 5].gameObject.SetActive(false);
        shownPlayers[2] = players[(curPlayerIndex + 1) % 5];
        

        players[(curPlayerIndex + 4) % 5].localPosition = leftPos;
        players[(curPlayerIndex + 4) % 5].gameObject.SetActive(false);
        shownPlayers[0] = players[(curPlayerIndex + 4) % 5];

        // The remaining two models are parked off-screen so that nothing is left at an old slot
        // position.
        players[(curPlayerIndex + 2) % 5].localPosition = hiddenPos;
        players[(curPlayerIndex + 2) % 5].gameObject.SetActive(false);

        players[(curPlayerIndex + 3) % 5].localPosition = hiddenPos;
        players[(curPlayerIndex + 3) % 5].gameObject.SetActive(false);

        UpdatePlayerPrice();

        UpdateLedInside();
    }

    /// <summary>
    /// Each of the first four tags is shown or hidden by the matching entry from
    /// GetAllPlayerStatus, so that array needs at least four entries.
    /// </summary>
    void UpdatePlayerPrice()
    {
        bool[] status = MainUI.Instance.GetAllPlayerStatus();
        for (int i = 0; i < 4; i++)
        {
            player_Price[i].SetActive(status[i]);
        }
    }

    /// <summary>
    /// Hides the regular screen and types each line one character at a time. maxChars steps from 1
    /// to 16 every 0.1 s, so each line takes 1.6 s and shows at most 16 characters. The coroutine
    /// then waits 2 s, marks the guide step done and starts ZFAppear.
    /// </summary>
    IEnumerator TextDisPlay()
    {
        text_Bottom.SetActive(true);
        guideFrame.SetActive(true);
        s_Black.SetActive(false);
        button_L.SetActive(false);
        button_R.SetActive(false);
        ledInside.gameObject.SetActive(false);
        bottom_Led.SetActive(false);
        bottom_Left.SetActive(false);
        bottom_Lower.SetActive(false);
        bottom_Right.SetActive(false);
        effect_Player.SetActive(false);
        ui_Upper.SetActive(false);
        light_Up.SetActive(false);
        package.SetActive(false);
        kidPackage.SetActive(false);
        SpeDisPackage.SetActive(false);
        cardDraw.SetActive(false);
        text_1.SetActive(true);
        // Lines with index 6 and above first shift the text block right by 21 × 0.06 = 1.26 units
        // over 21 frames, then pause 0.2 s before typing.
        int textCount = arrText_1.Length;
        for (int i = 0; i < textCount; i++)
        {
            if (i > 5)
            {
                for (int j = 0; j < 21; j++)
                {
                    text_1.transform.localPosition += new Vector3(0.06f, 0, 0);
                    yield return 0;
                }
                yield return new WaitForSeconds(0.2f);
            }

            arrText_1[i].gameObject.SetActive(true);

            for (int j = 1; j <= 16; j++)
            {
                arrText_1[i].maxChars = j;
                yield return new WaitForSeconds(0.1f);
            }

        }

        yield return new WaitForSeconds(2f);
        MainUI.Instance.FinishUIGuideStep();
        StartCoroutine("ZFAppear");
    }

    /// <summary>
    /// Because TextDisPlay was started by name, StopCoroutine can halt it before it reaches its own
    /// FinishUIGuideStep call, so the step is marked done here only once.
    /// </summary>
    public void SkipText()
    {
        StopCoroutine("TextDisPlay");

        MainUI.Instance.FinishUIGuideStep();

        StartCoroutine("ZFAppear");
    }

    /// <summary>
    /// Keeps the screen hidden, waits for the day reward and the first-game tips to close, and
    /// shows two guide lines and the naming dialog. It then lights the character, slides the effect
    /// up, slides the HUD in from off-screen and hands over to ButtonChange.
    /// </summary>
    IEnumerator ZFAppear()
    {
        text_Bottom.SetActive(false);
        button_L.SetActive(false);
        button_R.SetActive(false);
        ledInside.gameObject.SetActive(false);

        bottom_Led.SetActive(false);
        bottom_Left.SetActive(false);
        bottom_Lower.SetActive(false);
        bottom_Right.SetActive(false);
        effect_Player.SetActive(false);
        ui_Upper.SetActive(false);
        light_Up.SetActive(false);
        kidPackage.SetActive(false);
        SpeDisPackage.SetActive(false);
        package.SetActive(false);
        cardDraw.SetActive(false);
        // The day reward is shown here, before the naming guide, because Init's cases 0 and 1 do
        // not show it.
        DayRewardDisplay();

        while (uiDayReward.gameObject.activeSelf)
            yield return 0;

        yield return new WaitForSeconds(0.1f);

        // Waits while a Tips_FirstGame instance exists, so the guide text does not overlap it.
        while (Tips_FirstGame._Instance!= null)
        {
            yield return 0;
        }

        b_Guide.SetActive(false);
        UIMainManager.Instance.guideLili.gameObject.SetActive(true);
        guideText = "欢迎您进入机将三国的世界，我是引导员雨柔~~";
        UIMainManager.Instance.guideLili.BeginGuide(guideText);
        // guideLili sets isFinish when the player is done with the line. The next line is started
        // only after that.
        while (!UIMainManager.Instance.guideLili.isFinish)
        {
            yield return 0;
        }
        UIMainManager.Instance.guideLili.gameObject.SetActive(true);
        guideText = "将军，我们先来为您取一个霸气侧露的名字吧~~";
        UIMainManager.Instance.guideLili.BeginGuide(guideText);
        while (!UIMainManager.Instance.guideLili.isFinish)
        {
            yield return 0;
        }       
        randomName.gameObject.SetActive(true);

        // The naming dialog is hidden only after randomName._CreatOK becomes true.
        while (!randomName._CreatOK)
        {
            yield return 0;
        }
        randomName.gameObject.SetActive(false);
        light_Up.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        effect_Player.SetActive(true);

        // Over 51 frames, i × 0.02 runs from 0 to 1.0, moving the effect from 10 units below its
        // place up to the origin.
        Vector3 effectStart = new Vector3(0f, -10, 0);

        for (int i = 0; i < 51; i++)
        {
            effect_Player.transform.localPosition = Vector3.Lerp(effectStart, Vector3.zero, i * 0.02f);

            yield return 0;
        }

        yield return new WaitForSeconds(0.5f);

        bottom_Led.SetActive(true);
        bottom_Left.SetActive(true);
        bottom_Lower.SetActive(true);
        bottom_Right.SetActive(true);
        ui_Upper.SetActive(true);
        package.SetActive(true);
        kidPackage.SetActive(true);
        SpeDisPackage.SetActive(true);
        cardDraw.SetActive(true);

        // Index 0 is ui_Upper, 1 is bottom_Led, 2 is bottom_Left, 3 is bottom_Right and 4 is
        // bottom_Lower. Each anchor starts off-screen and moves in over 21 frames with t = i ×
        // 0.05. For example, bottom_Led moves from (0, 450) down to (0, -130) pixels.
        Vector2[] fromOffsets = new Vector2[5];
        fromOffsets[0] = new Vector2(0f, 580f);
        fromOffsets[1] = new Vector2(0f, 450f);
        fromOffsets[2] = new Vector2(-320f, -50);
        fromOffsets[3] = new Vector2(330f, -50);
        fromOffsets[4] = new Vector2(0f, -450);
        Vector2[] toOffsets = new Vector2[5];
        toOffsets[0] = Vector2.zero;
        toOffsets[1] = new Vector2(0f, -130f);
        toOffsets[2] = new Vector2(-75f, -50);
        toOffsets[3] = new Vector2(85f, -50);
        toOffsets[4] = Vector2.zero;

        // GetComponent is called every frame for each anchor. Each assignment to
        // AnchorOffsetPixels moves that HUD part.
        for (int i = 0; i < 21; i++)
        {
            ui_Upper.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = Vector2.Lerp(fromOffsets[0], toOffsets[0], i * 0.05f);

            bottom_Led.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = Vector2.Lerp(fromOffsets[1], toOffsets[1], i * 0.05f);

            bottom_Left.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = Vector2.Lerp(fromOffsets[2], toOffsets[2], i * 0.05f);

            bottom_Right.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = Vector2.Lerp(fromOffsets[3], toOffsets[3], i * 0.05f);

            bottom_Lower.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = Vector2.Lerp(fromOffsets[4], toOffsets[4], i * 0.05f);

            yield return 0;
        }

        yield return new WaitForSeconds(0.2f);
        button_L.SetActive(true);
        button_R.SetActive(true);
        ledInside.gameObject.SetActive(true);

        StartCoroutine("ButtonChange");
    }

    /// <summary>
    /// Starts the first b_Guide step: a darkened screen, the overlay over the info panel, and a
    /// hand pointing at the change button. Clicking the overlay sends GuideLedChange to this
    /// object.
    /// </summary>
    IEnumerator ButtonChange()
    {
        //change button appear
        StartCoroutine("TChange");

        guideFrame.SetActive(true);

        s_Black.SetActive(true);

        b_Guide.SetActive(true);

        // The overlay is positioned one frame after being activated, using bottom_Led's position
        // at that moment.
        yield return 0;

        // The overlay is centred horizontally and placed 2.3 units below bottom_Led's y.
        b_Guide.transform.localPosition = new Vector3(0, bottom_Led.transform.position.y-2.3f, 0);

        b_Guide.transform.localScale = new Vector3(6, 4.5f, 1);

        // The button stays disabled for the 0.5 s while the hand appears, so an early tap does
        // nothing.
        b_Guide.GetComponent<tk2dButton>().enabled = false;

        yield return new WaitForSeconds(0.5f);
        
        guideHand.gameObject.SetActive(true);
        guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0, 180));

        // The hand is placed 20 units left of the change button's x, keeping its own z. A 180° z
        // rotation points it the other way.
        Vector3 handPos = new Vector3(b_Change.position.x - 20f, b_Change.position.y, guideHand.transform.localPosition.z);

        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        // tk2dButton sends messageName to targetObject on click, which is how the overlay chains
        // into the next guide method.
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideLedChange";
        b_Guide.GetComponent<tk2dButton>().enabled = true;

    }

    /// <summary>
    /// Spins the change icon in three 60° steps, 180° in total, 0.05 s apart.
    /// </summary>
    IEnumerator TChange()
    {
        for (int i = 0; i < 3; i++)
        {
            t_Change.Rotate(0, 0,60);
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Skipped when the achievement panel is already the current panel. The 0.01-unit dip and
    /// return on t_Achi acts as press feedback, and the two waits add up to 0.2 s before the panel
    /// opens.
    /// </summary>
    IEnumerator GotoAchieve()
    {
        if (MainUI.Instance.canClick&&(MainUI.Instance.curPanel!= UIMainManager.Instance.uIPanelAchieve.gameObject))
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            t_Achi.localPosition += new Vector3(0, -0.01f, 0);

            yield return new WaitForSeconds(0.05f);

            t_Achi.localPosition -= new Vector3(0, -0.01f, 0);

            yield return new WaitForSeconds(0.15f);

            UIMainManager.Instance.uIPanelAchieve.gameObject.SetActive(true);

            MainUI.Instance.curPanel = UIMainManager.Instance.uIPanelAchieve.gameObject;
            MainUI.Instance.panelForBack = UIMainManager.Instance.uIPanelAchieve.gameObject;

            MainUI.Instance.canClick = true;

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same press feedback and timing as GotoAchieve, but for the charts panel, with t_Rank as the
    /// pressed icon.
    /// </summary>
    IEnumerator GotoCharts()//排行榜
    {
        if (MainUI.Instance.canClick && (MainUI.Instance.curPanel != UIMainManager.Instance.uiCharts.gameObject))
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

            t_Rank.localPosition += new Vector3(0, -0.01f, 0);

            yield return new WaitForSeconds(0.05f);

            t_Rank.localPosition -= new Vector3(0, -0.01f, 0);

            yield return new WaitForSeconds(0.15f);

            UIMainManager.Instance.uiCharts.gameObject.SetActive(true);

            MainUI.Instance.curPanel = UIMainManager.Instance.uiCharts.gameObject;
            MainUI.Instance.panelForBack = UIMainManager.Instance.uiCharts.gameObject;

            MainUI.Instance.canClick = true;

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Invoked by the overlay click set up in ButtonChange. It hides the hand, disables the overlay
    /// button and flips the info panel, and after 2 s it continues into the battle guide within the
    /// same session.
    /// </summary>
    IEnumerator GuideLedChange()
    {
        guideHand.StopGuide();

        guideHand.gameObject.SetActive(false);

        b_Guide.GetComponent<tk2dButton>().enabled = false;

        SoundManager._SoundManager.PlaySound(SoundType.UpgradeSuccess, 1f);

        // LedChange does nothing unless canClick is true, so the flip depends on the lock being
        // free at this moment.
        LedChange();

        // The step is marked done before the 2 s wait, so it is recorded even if the screen is
        // disabled during the wait.
        MainUI.Instance.FinishUIGuideStep();

        yield return new WaitForSeconds(2f);

        guideFrame.SetActive(false);

        StartCoroutine("FirstBattle");
    }

    /// <summary>
    /// Points the overlay (scaled 3.6 × 2) and the hand at the battle button, and sends
    /// GuideToSelectLevel when clicked. Unlike SecondBattle, it keeps whatever hand rotation is
    /// current.
    /// </summary>
    IEnumerator FirstBattle()
    {
        guideFrame.SetActive(true);

        s_Black.SetActive(true);

        b_Guide.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        // The overlay x is taken 20 units left of the button's world x, in the same way the hand
        // is placed.
        b_Guide.transform.localPosition = new Vector3(b_Battle.position.x - 20f, b_Battle.position.y, 0);

        b_Guide.transform.localScale = new Vector3(3.6f, 2, 1);

        b_Guide.GetComponent<tk2dButton>().enabled = false;

        yield return new WaitForSeconds(0.5f);

        guideHand.gameObject.SetActive(true);

        Vector3 handPos = new Vector3(b_Battle.position.x - 20f, b_Battle.position.y, guideHand.transform.localPosition.z);

        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideToSelectLevel";
        b_Guide.GetComponent<tk2dButton>().enabled = true;
    }

    /// <summary>
    /// It does not call FinishUIGuideStep. It opens the level panel through GotoSelectLevel, whose
    /// body runs only while canClick is true.
    /// </summary>
    public void GuideToSelectLevel()
    {
        guideFrame.SetActive(false);

        guideHand.StopGuide();

        guideHand.gameObject.SetActive(false);

        StartCoroutine("GotoSelectLevel");
    }

    /// <summary>
    /// Like FirstBattle, except the overlay is hidden for 0.5 s first and the hand rotation is
    /// reset. ButtonChange, Achieve and Partner set the hand to 180°.
    /// </summary>
    IEnumerator SecondBattle()
    {
        guideFrame.SetActive(true);

        s_Black.SetActive(true);

        b_Guide.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        b_Guide.SetActive(true);

        b_Guide.transform.localPosition = new Vector3(b_Battle.position.x - 20f, b_Battle.position.y, 0);

        b_Guide.transform.localScale = new Vector3(3.6f, 2, 1);

        b_Guide.GetComponent<tk2dButton>().enabled = false;

        yield return new WaitForSeconds(0.5f);

        guideHand.gameObject.SetActive(true);
        guideHand.transform.localRotation = Quaternion.identity;

        yield return new WaitForSeconds(0.5f);

        Vector3 handPos = new Vector3(b_Battle.position.x - 20f, b_Battle.position.y, guideHand.transform.localPosition.z);

        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideToSelectLevel";
        b_Guide.GetComponent<tk2dButton>().enabled = true;
    }

    /// <summary>
    /// Shows a guide line before any overlay appears. Clicking the overlay then calls GuideToSkill,
    /// which opens the skill panel.
    /// </summary>
    IEnumerator UpgradeSkill()
    {
        guideFrame.SetActive(true);

        s_Black.SetActive(true);

        b_Guide.SetActive(false);

        yield return 0;

        b_Guide.SetActive(false);

        UIMainManager.Instance.guideLili.gameObject.SetActive(true);
        guideText = "老夫子说过，拿根烧火棍是摆不平董卓那个大淫贼的。将军，让我们武装到牙齿吧！";
        UIMainManager.Instance.guideLili.BeginGuide(guideText);

        while (!UIMainManager.Instance.guideLili.isFinish)
        {
            yield return 0;
        }

        b_Guide.SetActive(true);

        b_Guide.transform.localPosition = new Vector3(b_Skill.position.x - 20f, b_Skill.position.y, 0);

        b_Guide.transform.localScale = new Vector3(2f, 2, 1);

        b_Guide.GetComponent<tk2dButton>().enabled = false;

        yield return new WaitForSeconds(0.5f);

        guideHand.gameObject.SetActive(true);

        Vector3 handPos = new Vector3(b_Skill.position.x - 20f, b_Skill.position.y, guideHand.transform.localPosition.z);

        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideToSkill";
        b_Guide.GetComponent<tk2dButton>().enabled = true;
    }

    /// <summary>
    /// Targets the right arrow button_R. The click calls GuideToZY, which moves the carousel one
    /// step right.
    /// </summary>
    IEnumerator GuideUnLockZY()
    {
        guideFrame.SetActive(true);

        s_Black.SetActive(true);

        b_Guide.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        b_Guide.SetActive(true);

        // The overlay and hand use button_R's world position shifted 20 units left, matching the
        // other guide steps.
        b_Guide.transform.localPosition = new Vector3(button_R.transform.position.x - 20f, button_R.transform.position.y, 0);

        b_Guide.transform.localScale = new Vector3(3.6f, 2, 1);

        b_Guide.GetComponent<tk2dButton>().enabled = false;

        yield return new WaitForSeconds(0.5f);

        guideHand.gameObject.SetActive(true);
        guideHand.transform.localRotation = Quaternion.identity;

        Vector3 handPos = new Vector3(button_R.transform.position.x - 20f, button_R.transform.position.y, guideHand.transform.localPosition.z);

        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideToZY";
        b_Guide.GetComponent<tk2dButton>().enabled = true;
    }

    /// <summary>
    /// Clears the guide visuals before GuideSelectZY moves the carousel.
    /// </summary>
    public void GuideToZY()
    {
        guideFrame.SetActive(false);

        guideHand.StopGuide();

        guideHand.gameObject.SetActive(false);

        StartCoroutine("GuideSelectZY");
    }

    /// <summary>
    /// Runs the carousel step through ButtonRight, which checks the lock itself.
    /// </summary>
    IEnumerator GuideSelectZY()
    {
        ButtonRight();

        // This is called whether or not ButtonRight actually started the slide.
        MainUI.Instance.FinishUIGuideStep();

        yield return 0;
    }

    /// <summary>
    /// Opens the skill panel through GotoUpgradeSkill, which also plays the button sound.
    /// </summary>
    public void GuideToSkill()
    {
        guideFrame.SetActive(false);

        guideHand.StopGuide();

        guideHand.gameObject.SetActive(false);

        StartCoroutine("GotoUpgradeSkill");
    }

    /// <summary>
    /// Shows a guide line and then points the overlay (2 × 1) and a hand rotated 180° at the
    /// achievement button. The click calls GuideToAchi.
    /// </summary>
    IEnumerator Achieve()
    {
        guideFrame.SetActive(true);

        s_Black.SetActive(true);

        b_Guide.SetActive(false);

        UIMainManager.Instance.guideLili.gameObject.SetActive(true);
        guideText = "将军~~成就系统矩阵已开启，奴家带您去看看吧！来嘛~~";
        UIMainManager.Instance.guideLili.BeginGuide(guideText);

        while (!UIMainManager.Instance.guideLili.isFinish)
        {
            yield return 0;
        }

        b_Guide.SetActive(true);

        b_Guide.transform.localPosition = new Vector3(b_Achi.position.x - 20f, b_Achi.position.y, 0);

        b_Guide.transform.localScale = new Vector3(2, 1, 1);

        b_Guide.GetComponent<tk2dButton>().enabled = false;

        yield return new WaitForSeconds(0.5f);

        guideHand.gameObject.SetActive(true);
        guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0, 180));

        Vector3 handPos = new Vector3(b_Achi.position.x - 20f, b_Achi.position.y, guideHand.transform.localPosition.z);

        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideToAchi";
        b_Guide.GetComponent<tk2dButton>().enabled = true;


    }

    /// <summary>
    /// Plays a click sound here, and GotoAchieve plays a second one after its lock check.
    /// </summary>
    public void GuideToAchi()
    {
        SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

        guideFrame.SetActive(false);

        guideHand.StopGuide();

        guideHand.gameObject.SetActive(false);

        StartCoroutine("GotoAchieve");
    }

    /// <summary>
    /// Same sequence as Achieve, but the target is the partner button and the click calls
    /// GuideToPartner.
    /// </summary>
    IEnumerator Partner()
    {
        guideFrame.SetActive(true);

        s_Black.SetActive(true);

        b_Guide.SetActive(false);

        UIMainManager.Instance.guideLili.gameObject.SetActive(true);
        guideText = "将军您武德崇高，战功显赫，各路豪杰都前来投奔了，快去招募他们吧！";
        UIMainManager.Instance.guideLili.BeginGuide(guideText);

        while (!UIMainManager.Instance.guideLili.isFinish)
        {
            yield return 0;
        }

        b_Guide.SetActive(true);

        b_Guide.transform.localPosition = new Vector3(b_Partner.position.x - 20f, b_Partner.position.y, 0);

        b_Guide.transform.localScale = new Vector3(2f, 2, 1);

        b_Guide.GetComponent<tk2dButton>().enabled = false;

        yield return new WaitForSeconds(0.5f);

        guideHand.gameObject.SetActive(true);
        guideHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0, 180));

        Vector3 handPos = new Vector3(b_Partner.position.x - 20f, b_Partner.position.y, guideHand.transform.localPosition.z);

        guideHand.transform.localPosition = handPos;
        guideHand.Guide();
        b_Guide.GetComponent<tk2dButton>().targetObject = gameObject;
        b_Guide.GetComponent<tk2dButton>().messageName = "GuideToPartner";
        b_Guide.GetComponent<tk2dButton>().enabled = true;


    }

    /// <summary>
    /// Opens the partner panel through GotoSelectParter, which disables this screen once the panel
    /// is open.
    /// </summary>
    public void GuideToPartner()
    {
        SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);

        guideFrame.SetActive(false);

        guideHand.StopGuide();

        guideHand.gameObject.SetActive(false);

        StartCoroutine("GotoSelectParter");
    }

    /// <summary>
    /// Flips ledType before starting the slide, so UpdateLedInside inside the coroutine already
    /// sees the new view. ledType starts at the enum's default value. It is not changed while
    /// canClick is false.
    /// </summary>
    public void LedChange()
    {
        if (MainUI.Instance.canClick)
        {
            switch (ledType)
            {
                case LedType.AttackShow:
                    ledType = LedType.PropertyShow;

                    StartCoroutine("TurnToPropertyShow");
                    break;
                case LedType.PropertyShow:
                    ledType = LedType.AttackShow;
                    StartCoroutine("TurnToAttackShow");
                    break;
            }
        }
    }

    /// <summary>
    /// Activates the property view and fills it, then slides ledInside in five steps with t = 0,
    /// 0.25, 0.5, 0.75 and 1.0, 0.05 s apart. Only then does it hide the attack view, so both are
    /// visible during the slide.
    /// </summary>
    IEnumerator TurnToPropertyShow()
    {
        StartCoroutine("TChange");

        playersProperty.SetActive(true);

        UpdateLedInside();

        // The last step uses t = 1.0, so ledInside ends exactly at ledPropertyPos.
        for (int i = 0; i < 5; i++)
        {
            ledInside.transform.localPosition = Vector3.Lerp(ledAttackPos, ledPropertyPos, i * 0.25f);

            yield return new WaitForSeconds(0.05f);
        }
        playersAttack.SetActive(false);
    }

    /// <summary>
    /// The reverse of TurnToPropertyShow: the attack view is shown first and the property view is
    /// hidden after the slide.
    /// </summary>
    IEnumerator TurnToAttackShow()
    {
        StartCoroutine("TChange");
        playersAttack.SetActive(true);

        UpdateLedInside();
        for (int i = 0; i < 5; i++)
        {
            ledInside.transform.localPosition = Vector3.Lerp(ledPropertyPos, ledAttackPos, i * 0.25f);

            yield return new WaitForSeconds(0.05f);
        }
        
        playersProperty.SetActive(false);
    }
    /// <summary>
    /// The carousel and the flip coroutines call this to sync the info panel with curPlayerIndex
    /// and ledType.
    /// </summary>
    void UpdateLedInside()
    {
        if (ledType == LedType.PropertyShow)
        {
            playersProperty.SetActive(true);
            // DontRequireReceiver means no error is raised if no component on the panel handles
            // DisplayPlayerInfo.
            playersProperty.SendMessage("DisplayPlayerInfo", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // curAttackShow is null until the first call, so there is nothing to hide then.
            if (curAttackShow != null)
            {
                curAttackShow.SetActive(false);
            }
            attackShowPlayers[curPlayerIndex].SetActive(true);

            curAttackShow = attackShowPlayers[curPlayerIndex];
        }
    }

    /// <summary>
    /// Opens the package details dialog and releases the lock right away. Buying is a separate
    /// confirm step.
    /// </summary>
    IEnumerator BuyKidPackage()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);

            yield return new WaitForSeconds(0.1f);

            kidPackage_Tips.gameObject.SetActive(true);

            // The index is read again here so that the dialog and the later confirm step use the
            // current offer.
            kidPackageIndex = MainUI.Instance.GetKidpackageIndex();

            kidPackage_Tips.Display(kidPackageIndex);

            MainUI.Instance.canClick = true;
        }
    }

    /// <summary>
    /// Takes the lock but does not release it. BuyKidPackageFinish releases it when Pay invokes
    /// that callback by name.
    /// </summary>
    IEnumerator ConfirmBuyKidPackage()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);

            yield return new WaitForSeconds(0.1f);

            // Index 0, 1 and 2 map to TOOL12, TOOL13 and TOOL14. For any other index, Pay is not
            // called.
            switch (kidPackageIndex)
            {
                case 0:
                    MainUI.Instance.Pay(ToolType.TOOL12, gameObject, "BuyKidPackageFinish");
                    break;
                case 1:
                    MainUI.Instance.Pay(ToolType.TOOL13, gameObject, "BuyKidPackageFinish");
                    break;
                case 2:
                    MainUI.Instance.Pay(ToolType.TOOL14, gameObject, "BuyKidPackageFinish");
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Receives the payment result. The lock is freed first, whatever the result, so a failed
    /// payment still unblocks the screen.
    /// </summary>
    IEnumerator BuyKidPackageFinish(bool success)
    {
        // This release pairs with the lock taken in ConfirmBuyKidPackage.
        MainUI.Instance.canClick = true;
        if (success)
        {
            switch (kidPackageIndex)
            {
                case 0:
                    MainUI.Instance.BuyThings(ShopItemType.PackageKid_1);
                    break;
                case 1:
                    MainUI.Instance.BuyThings(ShopItemType.PackageKid_2);
                    break;
                case 2:
                    MainUI.Instance.BuyThings(ShopItemType.PackageKid_3);
                    break;
                default:
                    break;
            }
            kidPackage_Tips.gameObject.SetActive(false);

            packageTips.SetActive(true);

            // Shows only the tip that matches the bought package and hides the other two.
            for (int i = 0; i < 3; i++)
            {
                if (i == kidPackageIndex)
                {
                    buyPackage_Tips[i].SetActive(true);
                }
                else
                {
                    buyPackage_Tips[i].SetActive(false);
                }
            }

            // After 1 s the badge is refreshed from MainUI, which may now report another index or
            // -1. Only then is the tip hidden.
            yield return new WaitForSeconds(1);

            UpdateKidPackage();

            packageTips.SetActive(false);
        }
    }

    /// <summary>
    /// Shows UIMainManager's t_False object and releases the lock. No payment is made here.
    /// </summary>
    IEnumerator BuyDisCountPackage()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);

            yield return new WaitForSeconds(0.1f);

            UIMainManager.Instance.t_False.SetActive(true);

            MainUI.Instance.canClick = true;
        }
    }

    /// <summary>
    /// Shows the same tips object that Init waits on after the day reward, and releases the lock.
    /// </summary>
    IEnumerator BuySpeDisCountPackage()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);

            yield return new WaitForSeconds(0.1f);

            speDiscountTips.gameObject.SetActive(true);

            MainUI.Instance.canClick = true;
        }
    }

    /// <summary>
    /// The lock stays taken until Pay invokes BuySpeDisCountPackageFinish with the result.
    /// </summary>
    IEnumerator ConfirmBuySpeDisCountPackage()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;

            SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);

            yield return new WaitForSeconds(0.1f);

            MainUI.Instance.Pay(ToolType.TOOL11, gameObject, "BuySpeDisCountPackageFinish");
        }

    }

    /// <summary>
    /// Frees the lock first. On success it grants the package, refreshes the character price tags,
    /// and swaps the tips for the show panel for 1 s.
    /// </summary>
    IEnumerator BuySpeDisCountPackageFinish(bool success)
    {
        MainUI.Instance.canClick = true;

        if (success)
        {
            // Price tags are refreshed because owning the package can change what
            // GetAllPlayerStatus reports.
            MainUI.Instance.BuyThings(ShopItemType.PackageFour);

            //显示炫耀
            UpdatePlayerPrice();

            speDiscountTips.gameObject.SetActive(false);

            speDiscountShow.SetActive(true);

            yield return new WaitForSeconds(1);

            speDiscountShow.SetActive(false);
        }
    }
}
