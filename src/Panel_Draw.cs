/*
 * Runs a six-card draw panel: on enable it loads the free-draw count and the gold and points
 * totals from MainUI, then turns every card face down. Picking a card while a free draw is left
 * starts Drawing at once; with none left it opens otherDraw, where GoldDraw or PointsDraw pays for
 * the draw through DrawConfirm. Drawing spins the cards while RandomDraw fills drawRewards, waits
 * on the isRolled flag, then reveals all six and grants only the picked card's reward. isSelect
 * stays true from the start of a draw until Init runs again, so further picks are ignored until
 * ContinueDraw or a fresh enable resets the panel.
 */
using UnityEngine;
using System.Collections;

public class Panel_Draw : MonoBehaviour {

	/// <summary>
	/// Every loop here and selectItem index this from 0 to 5, so the array needs at least six
	/// cards.
	/// </summary>
	public DrawItem[] items;
	public tk2dTextMesh goldCount;
	public tk2dTextMesh pointsCount;
	public tk2dTextMesh freeCount;
	public tk2dTextMesh desc;
	public tk2dTextMesh desc_1;
	public tk2dTextMesh desc_2;
	public tk2dTextMesh desc_3;
	public tk2dTextMesh tip_goldCount;
	public tk2dTextMesh tip_pointsCount;

	/// <summary>
	/// Read again on each Init. Index 0 feeds the free-draw label and countDraw, index 1 the gold
	/// label and index 2 the points label.
	/// </summary>
	string[] drawInfo;

	/// <summary>
	/// Free draws left on this panel. ButtonDraw spends one per draw and passes the new value to
	/// MainUI.UpdateFreeCount.
	/// </summary>
	int countDraw;

	public GameObject otherDraw;

	public GameObject b_Cont;

	public GameObject tips_NotPoints;

	/// <summary>
	/// Card index 0 to 5 chosen in ButtonDraw. RandomDraw rolls its reward from the first table,
	/// and Drawing awards only this card.
	/// </summary>
	int selectItem = 0;
	/// <summary>
	/// Drawing sets this at its start and only Init clears it, so ButtonDraw is blocked from the
	/// first flip until the panel is reset.
	/// </summary>
	bool isSelect = false;
	DrawType drawType;

	/// <summary>
	/// One reward per card, rebuilt by each RandomDraw.
	/// </summary>
	DrawReward[] drawRewards;
	/// <summary>
	/// Handshake between the two coroutines: RandomDraw sets it last, and Drawing will not reveal
	/// the cards until it is true.
	/// </summary>
	bool isRolled = false;
	public GameObject effect_SelectCard;
	public GameObject effect_SelectType;
	public Transform b_Gold;
	public Transform b_Points;
	public GameObject tips_About;


	void OnEnable () {
		Init ();
	}

	void Init () {
		if (tips_NotPoints) {
			tips_NotPoints.SetActive(false);
		}
		// Fetched on every open and continue, so the labels pick up totals changed by earlier
		// purchases or draws.
		drawInfo = MainUI.Instance.GetDrawInfo ();
		for (int i = 0; i < 6; i++) {
			items[i].bottom.SetSprite("S_Draw_ItemBottom_1");
			items[i].effect.gameObject.SetActive(false);
			items[i].item.gameObject.SetActive(false);
			items[i].tCount.gameObject.SetActive(false);
		}
		goldCount.text = drawInfo [1];
		pointsCount.text = drawInfo [2];
		freeCount.text = drawInfo [0];
		// int.Parse throws if the stored free count is not a whole number.
		countDraw = int.Parse (drawInfo [0]);
		desc.text = "请选择一张卡牌";
		desc_1.text = string.Empty;
		desc_2.text = string.Empty;
		desc_3.text = string.Empty;
		b_Cont.SetActive(false);
		isSelect = false;
		effect_SelectCard.SetActive (false);
		effect_SelectType.SetActive (false);
		otherDraw.SetActive (false);
	}

	/// <summary>
	/// Each button coroutine drops clicks while canClick is false. The 0.1 s lock stops a double
	/// tap from acting twice.
	/// </summary>
	IEnumerator Close () {
		if (MainUI.Instance.canClick) {
			SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);
			MainUI.Instance.canClick = false;
			yield return new WaitForSeconds(0.1f);
			// A draw still turning its cards is paid for: it ends and gives its reward first.
			while (isSelect && !b_Cont.activeSelf) {
				yield return 0;
			}
			MainUI.Instance.canClick = true;
			UIMainManager.Instance.playerSelect.DrawPoint();
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Backs out of the paid-draw choice. Nothing has been charged yet, and selectItem keeps the
	/// last pick.
	/// </summary>
	IEnumerator CloseBuy () {
		if (MainUI.Instance.canClick) {
			SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);
			MainUI.Instance.canClick = false;
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.canClick = true;
			otherDraw.SetActive(false);
			effect_SelectType.SetActive(false);
		}
	}


	/// <summary>
	/// Opens tips_About behind the same short click lock as the other buttons.
	/// </summary>
	IEnumerator B_About () {
		if (MainUI.Instance.canClick) {
			SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);
			MainUI.Instance.canClick = false;
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.canClick = true;
			tips_About.SetActive(true);
		}
	}

	/// <summary>
	/// selectItem is stored even when no free draw is left, so a later GoldDraw or PointsDraw draws
	/// for this same card. StartCoroutine runs Drawing up to its first yield at once, so isSelect
	/// is already set when this call returns.
	/// </summary>
	public void ButtonDraw (int _item) {
		if (!isSelect) {
			SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1f);
			selectItem = _item;
			if (countDraw > 0) {
				countDraw--;
				MainUI.Instance.UpdateFreeCount(countDraw);
				StartCoroutine("Drawing");
			} else {
				otherDraw.SetActive(true);
				tip_goldCount.text = goldCount.text;
				tip_pointsCount.text = pointsCount.text;
			}
		}

	}

	void GoldDraw () {
		SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
		drawType = DrawType.Gold;
		DrawConfirm ();
	}

	void PointsDraw () {
		SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
		drawType = DrawType.Points;
		DrawConfirm ();
	}

	void DrawConfirm () {
		// otherDraw closes before the charge is tried. If the charge fails, isSelect is still
		// false, so the player can pick a card again.
		otherDraw.SetActive(false);
		if (drawType == DrawType.Gold) {
			// A gold draw costs 10000 gold and a points draw costs 5 points. Only a successful
			// charge refreshes the label and starts the draw. Otherwise the matching failure
			// prompt is shown.
			if (MainUI.Instance.UseGold (10000)) {
				goldCount.text = MainUI.Instance.GetGoldCount().ToString();
				StartCoroutine("Drawing");
			} else {
				UIMainManager.Instance.t_False.SetActive(true);
			}
		} else if (MainUI.Instance.UsePoints (5)) {
			pointsCount.text = MainUI.Instance.GetPointsCount ().ToString();
			StartCoroutine ("Drawing");
		} else {
			tips_NotPoints.SetActive(true);
		}
	}

	/// <summary>
	/// RandomDraw is started first so the rolling overlaps the flip animation. Ten steps 0.05 s
	/// apart turn every card to 0.1 × i × 180 degrees, from 0 up to 162 at i = 9, about half a
	/// second in all. After that the cards snap back to face front.
	/// </summary>
	IEnumerator Drawing () {
		isSelect = true;
		isRolled = false;
		StartCoroutine ("RandomDraw");
		for (int i = 0; i < 10; i++) {
			for (int t = 0; t < 6; t++) {
				items[t].bottom.transform.localRotation = Quaternion.Euler (0, 0.1f * i * 180, 0);
			}
			yield return new WaitForSeconds(0.05f);
		}
		// RandomDraw yields over several frames, so this waits in case it has not finished when
		// the animation ends.
		while (!isRolled) {
			yield return 0;
		}
		for (int i = 0; i < 6; i++) {
			items[i].bottom.transform.localRotation = Quaternion.identity;
		}
		effect_SelectCard.SetActive (true);
		// Moves the highlight to the picked card's x and y while keeping the highlight's own
		// depth.
		effect_SelectCard.transform.localPosition = new Vector3 (items[selectItem].transform.localPosition.x, items[selectItem].transform.localPosition.y, effect_SelectCard.transform.localPosition.z);
		for (int i = 0; i < 6; i++) {
			items[i].bottom.SetSprite ("S_Draw_ItemBottom_2");
			items[i].effect.SetActive (true);
			// Every card gets its sprite and count label. Only the picked card writes the
			// description and calls AddProps or an unlock, so the player gets only that card's
			// reward.
			switch (drawRewards[i]) {
			case DrawReward.DrumstickFive:
				items[i].item.SetSprite("Drumstick");
				items[i].tCount.text = "x5";
				if (i == selectItem) {
					desc.text = "恭喜获得 充能池 x5";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Drumstick, 5);
				}
				break;
			case DrawReward.DrumstickTwo:
				items[i].item.SetSprite("Drumstick");
				items[i].tCount.text = "x2";
				if (i == selectItem) {
					desc.text = "恭喜获得 充能池 x2";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Drumstick, 2);
				}
				break;
			case DrawReward.DrumstickOne:
				items[i].item.SetSprite("Drumstick");
				items[i].tCount.text = "x1";

				if (i == selectItem) {
					desc.text = "恭喜获得 充能池 x1";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Drumstick, 1);
				}
				break;

			case DrawReward.ShiledFive:
				items[i].item.SetSprite("Shield");
				items[i].tCount.text = "x5";
				if (i == selectItem) {
					desc.text = "恭喜获得 离子盾 x5";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Shield, 5);
				}
				break;
			case DrawReward.ShiledTwo:
				items[i].item.SetSprite("Shield");
				items[i].tCount.text = "x2";
				if (i == selectItem) {
					desc.text = "恭喜获得 离子盾 x2";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Shield, 2);
				}
				break;
			case DrawReward.ShiledOne:
				items[i].item.SetSprite("Shield");
				items[i].tCount.text = "x1";
				if (i == selectItem) {
					desc.text = "恭喜获得 离子盾 x1";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Shield, 1);
				}
				break;

			case DrawReward.SpeAttackFive:
				items[i].item.SetSprite("SpeAttack");
				items[i].tCount.text = "x5";
				if (i == selectItem) {
					desc.text = "恭喜获得 致命电幕 x5";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.SpeAttack, 5);
				}
				break;
			case DrawReward.SpeAttackTwo:
				items[i].item.SetSprite("SpeAttack");
				items[i].tCount.text = "x2";
				if (i == selectItem) {
					desc.text = "恭喜获得 致命电幕 x2";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.SpeAttack, 2);
				}
				break;
			case DrawReward.SpeAttackOne:
				items[i].item.SetSprite("SpeAttack");
				items[i].tCount.text = "x1";
				if (i == selectItem) {
					desc.text = "恭喜获得 致命电幕 x1";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.SpeAttack, 1);
				}
				break;

			case DrawReward.Gold100000:
				items[i].item.SetSprite("Gold");
				items[i].tCount.text = "x100000";
				if (i == selectItem) {
					desc.text = "恭喜获得 金币 x100000";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Gold, 100000);
				}
				break;
			case DrawReward.Gold20000:
				items[i].item.SetSprite("Gold");
				items[i].tCount.text = "x20000";
				if (i == selectItem) {
					desc.text = "恭喜获得 金币 x20000";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Gold, 20000);
				}
				break;
			case DrawReward.Gold5000:
				items[i].item.SetSprite("Gold");
				items[i].tCount.text = "x5000";
				if (i == selectItem) {
					desc.text = "恭喜获得 金币 x5000";
					desc_1.text = string.Empty;
					desc_2.text = string.Empty;
					desc_3.text = string.Empty;
					MainUI.Instance.AddProps(ShopItemType.Gold, 5000);
				}
				break;

			case DrawReward.KeyPlayer:
				items[i].item.SetSprite("S_Draw_Key_1");
				items[i].tCount.text = "x1";
				if (i == selectItem) {
					// The name returned by the unlock call picks the text shown by TextShow.
					TextShow(MainUI.Instance.UnLockPlayerRandom());
				}
				break;
			case DrawReward.KeyPartner:
				items[i].item.SetSprite("S_Draw_Key_2");
				items[i].tCount.text = "x1";
				if (i == selectItem) {
					TextShow(MainUI.Instance.UnLockPartnerRandom());
				}
				break;
			case DrawReward.KeyFormat:
				items[i].item.SetSprite("S_Draw_Key_3");
				items[i].tCount.text = "x1";
				if (i == selectItem) {
					TextShow(MainUI.Instance.UnLockFormatRandom());
				}
				break;
			}
			items[i].tCount.gameObject.SetActive(true);
			items[i].item.gameObject.SetActive(true);
		}
		// Showing the continue button also ends the wait loop in Close.
		b_Cont.SetActive (true);
	}

	/// <summary>
	/// Clears desc and fills the three lower labels for an unlocked name. The cases fall under
	/// three headings: four names with a line of flavour text in desc_3, three more under a second
	/// heading with flavour text, and four under a third heading with desc_3 left empty. Any other
	/// name leaves all four labels unchanged.
	/// </summary>
	void TextShow (string unlockedName) {
		switch (unlockedName) {
		case "赵云":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁武将";
			desc_2.text = "赵云!";
			desc_3.text = "子龙哥在战场上的帅，还需多言么？";
			break;
		case "关羽":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁武将";
			desc_2.text = "关羽！";
			desc_3.text = "武圣关公降临沙场，敌军全体变炮灰！";
			break;
		case "马超":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁武将";
			desc_2.text = "马超!";
			desc_3.text = "威猛彪悍，马超谁人敢挡！";
			break;
		case "黄忠":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁武将";
			desc_2.text = "黄忠!";
			desc_3.text = "老将出马，一个顶俩！说不定顶仨！";
			break;
		case "虎贲骑":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁偏将";
			desc_2.text = "虎贲骑!";
			desc_3.text = "如虎添翼，当千一骑！";
			break;
		case "白马义从":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁偏将";
			desc_2.text = "白马义从!";
			desc_3.text = "白马长枪，直取敌将！";
			break;
		case "无当飞军":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁偏将";
			desc_2.text = "无当飞军!";
			desc_3.text = "飞军过境，势如长虹！";
			break;
		case "鹤翼阵":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁阵型";
			desc_2.text = "鹤翼阵!";
			desc_3.text = string.Empty;
			break;
		case "锋矢阵":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁阵型";
			desc_2.text = "锋矢阵!";
			desc_3.text = string.Empty;
			break;
		case "八卦阵":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁阵型";
			desc_2.text = "八卦阵!";
			desc_3.text = string.Empty;
			break;
		case "鱼鳞阵":
			desc.text = string.Empty;
			desc_1.text = "恭喜解锁阵型";
			desc_2.text = "鱼鳞阵!";
			desc_3.text = string.Empty;
			break;
		}
	}

	/// <summary>
	/// Init runs before canClick is restored, so the panel is already reset when input returns.
	/// </summary>
	IEnumerator ContinueDraw () {
		if (MainUI.Instance.canClick) {
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1f);
			MainUI.Instance.canClick = false;
			yield return new WaitForSeconds(0.1f);
			Init ();
			MainUI.Instance.canClick = true;
			b_Cont.SetActive(false);
		}
	}

	/// <summary>
	/// Fills drawRewards for all six cards and sets isRolled when done, which Drawing waits on. The
	/// chosen card is rolled from table 1; the other five are rolled from table 2 and are only
	/// shown, never awarded. The yields spread the rolls over several frames.
	/// </summary>
	IEnumerator RandomDraw () {
		drawRewards = new DrawReward[6];
		//抽取随机物品
		#region 新的物品获得的概率表1
		DrawRewardInfo[] incomeInfo = new DrawRewardInfo[15];
		int normalCount = 0;
		// Builds back-to-back ranges for DrawReward values 0 to 11 by casting their numbers, so
		// the enum's order decides which reward gets which weight. In table 1 each group of three
		// gets 10, 10 and 4, giving [0,10), [10,20), [20,24), [24,34) and so on up to 96.
		for (int i = 0; i < 4; i++) {
			for (int t = 0; t < 3; t++) {
				DrawRewardInfo info = new DrawRewardInfo();
				info.drawReward = (DrawReward)(i * 3 + t);
				if (t < 2) {
					info.percent = 10f;
				} else {
					info.percent = 4f;
				}
				if (normalCount == 0) {
					info.random_min = 0;
				} else {
					info.random_min = incomeInfo[normalCount - 1].random_max;
				}
				info.random_max = info.random_min + info.percent;
				incomeInfo[normalCount] = info;
				normalCount++;
			}
		}
		DrawRewardInfo info_1 = new DrawRewardInfo ();
		info_1.drawReward = DrawReward.KeyPlayer;
		info_1.percent = 1;
		info_1.random_min = incomeInfo [11].random_max;
		// When everything of a kind is already unlocked, its key range has zero width, so it can
		// never be hit and the total shrinks. With all three keys available they take [96,97),
		// [97,99) and [99,100).
		info_1.isCan = MainUI.Instance.IsAllPlayerUnlock () ? false : true;
		if (info_1.isCan) {
			info_1.random_max = info_1.random_min + info_1.percent;
		} else {
			info_1.random_max = info_1.random_min;
		}
		incomeInfo[12] = info_1;
		DrawRewardInfo info_2 = new DrawRewardInfo ();
		info_2.drawReward = DrawReward.KeyPartner;
		info_2.percent = 2;
		info_2.random_min = incomeInfo [12].random_max;
		info_2.isCan = MainUI.Instance.IsAllPartnerUnlock () ? false : true;
		if (info_2.isCan) {
			info_2.random_max = info_2.random_min + info_2.percent;
		} else {
			info_2.random_max = info_2.random_min;
		}
		incomeInfo[13] = info_2;
		DrawRewardInfo info_3 = new DrawRewardInfo ();
		info_3.drawReward = DrawReward.KeyFormat;
		info_3.percent = 1;
		info_3.random_min = incomeInfo [13].random_max;
		info_3.isCan = MainUI.Instance.IsAllFormatUnlock () ? false : true;
		if (info_3.isCan) {
			info_3.random_max = info_3.random_min + info_3.percent;
		} else {
			info_3.random_max = info_3.random_min;
		}
		incomeInfo[14] = info_3;
		// Rolls over the whole table. For example, a roll of 25.0 lands in [24,34), the fourth
		// entry, which is DrawReward value 3.
		float random = Random.Range (0, incomeInfo [14].random_max);
		for (int i = 0; i < 15; i++) {
			if (random >= incomeInfo[i].random_min && random < incomeInfo[i].random_max) {
				drawRewards [selectItem] = incomeInfo [i].drawReward;
				break;
			}
		}
		// The picked card is set before this first yield, so Drawing's StartCoroutine call returns
		// with its reward already chosen.
		yield return 0;
		#endregion
		#region 新的物品获得的概率表2
		incomeInfo = new DrawRewardInfo[15];
		normalCount = 0;
		// Table 2 swaps the weights to 4, 4 and 10 per group, so entries 0 to 11 end at 72 and the
		// keys get larger slices.
		for (int i = 0; i < 4; i++) {
			for (int t = 0; t < 3; t++) {
				DrawRewardInfo info = new DrawRewardInfo();
				info.drawReward = (DrawReward)(i * 3 + t);
				if (t < 2) {
					info.percent = 4f;
				} else {
					info.percent = 10f;
				}
				if (normalCount == 0) {
					info.random_min = 0;
				} else {
					info.random_min = incomeInfo[normalCount - 1].random_max;
				}
				info.random_max = info.random_min + info.percent;
				incomeInfo[normalCount] = info;
				normalCount++;
			}
		}
		// There is no unlock check here because these cards are only shown. The keys always take
		// [72,80), [80,90) and [90,98), whatever is already unlocked.
		DrawRewardInfo info_4 = new DrawRewardInfo ();
		info_4.drawReward = DrawReward.KeyPlayer;
		info_4.percent = 8;
		info_4.random_min = incomeInfo [11].random_max;
		info_4.random_max = info_4.random_min + info_4.percent;
		incomeInfo[12] = info_4;
		DrawRewardInfo info_5 = new DrawRewardInfo ();
		info_5.drawReward = DrawReward.KeyPartner;
		info_5.percent = 10;
		info_5.random_min = incomeInfo [12].random_max;
		info_5.random_max = info_5.random_min + info_5.percent;
		incomeInfo[13] = info_5;
		DrawRewardInfo info_6 = new DrawRewardInfo ();
		info_6.drawReward = DrawReward.KeyFormat;
		info_6.percent = 8;
		info_6.random_min = incomeInfo [13].random_max;
		info_6.random_max = info_6.random_min + info_6.percent;
		incomeInfo[14] = info_6;
		// Rolls once for each of the five other cards and yields after each one, spreading the
		// work over five frames.
		for (int m = 0; m < 6; m++) {
			if (m != selectItem) {
				random = Random.Range (0, incomeInfo [14].random_max);
				for (int i = 0; i < 15; i++) {
					if (random >= incomeInfo[i].random_min && random < incomeInfo[i].random_max) {
						drawRewards [m] = incomeInfo [i].drawReward;
						break;
					}
				}
				yield return 0;
			}
		}
		#endregion
		// Releases Drawing's wait so it can reveal the cards.
		isRolled = true;
	}
}
