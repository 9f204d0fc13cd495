/*
 * Drives the partner panel from the hub and checks each change in two places: the saved
 * PlayerInfo.xml, where SavedPartners joins each partner's Status into one string, and the battle
 * scene loaded afterwards. Activations and formation unlocks spend gold, so the asserted balances
 * follow from the 22000 OpenPartners leaves. DragOnto turns two objects' world positions into a
 * mouse press and drag.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class PartnerTests : GameTest
{
	/// <summary>Past the tutorial (22000 gold after the day's reward), the partner panel opened from the hub.</summary>
	UIPanelPartner OpenPartners()
	{
		OpenHub();
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Partner");
		return UIPanelPartner.ins;
	}

	/// <summary>The Status of each partner in the saved PlayerInfo.xml ("1" locked).</summary>
	string SavedPartners()
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(dataPath, "PlayerInfo.xml"));
		string s = "";
		foreach (XmlNode node in doc.SelectNodes("PlayerInfo/Partners/Partner/Status"))
		{
			s += node.InnerText;
		}
		return s;
	}

	/// <summary>Presses on from (the mouse at its screen point through the UI camera) and drags it onto to.</summary>
	static void DragOnto(GameObject from, GameObject to)
	{
		Camera cam = MainUI.Instance.uiCamera.GetComponent<Camera>();
		// k is world units per screen pixel, because an orthographic view is twice
		// orthographicSize tall. For example, size 5 on a 640-pixel-high screen gives k = 10/640.
		float k = cam.orthographicSize * 2f / Screen.height;
		Vector3 a = from.transform.position - cam.transform.position;
		Vector3 d = to.transform.position - from.transform.position;
		// The camera centre maps to the screen centre, so the offset from the camera divided by k,
		// plus half the screen, is the pixel under from.
		Input.mousePosition = new Vector3(a.x / k + Screen.width / 2f, a.y / k + Screen.height / 2f, 0);
		// Host.Drag moves the mouse by ten pixels a unit of delta.
		Host.Drag(from, new Vector2(d.x / k / 10f, d.y / k / 10f));
	}

	[Fact]
	public void ActivatingAPartnerWithEnoughGoldSavesItAndTheBattleSeesIt()
	{
		UIPanelPartner p = OpenPartners();
		Assert.Equal("虎贲骑", p.partnerName.text);
		Assert.Equal("20000", p.goldCount.text);
		Assert.True(p.partners[1].GetComponent<PartnerSprite>().s_Lock.activeSelf);

		Scenes.Tap("Partner/SelectPartner/B_Activate");
		// 22000 held minus the 20000 price shown leaves 2000.
		Assert.Equal(2000, MainUI.Instance.GetGoldCount());
		// The save read 0111 before this, as the next test shows. The second digit turning to 0 is
		// the partner just activated.
		Assert.Equal("0011", SavedPartners());
		Assert.False(p.partners[1].GetComponent<PartnerSprite>().s_Lock.activeSelf);
		Assert.False(p.buttonChange.activeSelf);

		Assert.True(Scenes.EnterBattle(1), "the battle did not load");
		Assert.Equal(new[] { true, true, false, false }, SceneManager.instance.activePartners);
	}

	[Fact]
	public void NotEnoughGoldChangesNothing()
	{
		UIPanelPartner p = OpenPartners();
		Scenes.Tap("Partner/B_Right", 1.5f);
		Assert.Equal("白马义从", p.partnerName.text);
		Assert.Equal("50000", p.goldCount.text);

		Scenes.Tap("Partner/SelectPartner/B_Activate");
		Assert.True(UIMainManager.Instance.t_False.activeSelf);
		// The 50000 partner is refused and t_False shows. Gold stays at 22000 and the save stays
		// at 0111.
		Assert.Equal(22000, MainUI.Instance.GetGoldCount());
		Assert.Equal("0111", SavedPartners());
		Assert.True(p.buttonChange.activeSelf);
		Assert.True(MainUI.Instance.canClick);
	}

	[Fact]
	public void AChosenFormationAndSwappedSeatsAreReadByTheBattle()
	{
		UIPanelPartner p = OpenPartners();
		// Raised after the panel opens, and Save reloads MainUI from the file. The 30000 formation
		// then leaves the 10000 checked below.
		MenuSetup.Save("Gold", "40000");
		Scenes.Tap("Partner/B_FormationTab");
		Scenes.Tap("Partner/B_Right", 1f);
		Assert.Equal("鹤翼阵", p.formationDescs[0].text);
		Assert.Equal("30000", p.goldFormat.text);

		Scenes.Tap("Partner/SelectFormation/B_Unlock");
		Scenes.Tap("Partner/SelectFormation/B_Choose");
		Assert.Equal(10000, MainUI.Instance.GetGoldCount());
		Assert.True(p.buttonIsActived.activeSelf);

		// The first partner (active) dropped on the second: they swap seats.
		Formation f = p.formations[1].GetComponent<Formation>();
		DragOnto(f.partners[0], f.partners[1]);
		Assert.Same(f.seats[1].transform, f.partners[0].transform.parent);
		Assert.Same(f.seats[0].transform, f.partners[1].transform.parent);

		Assert.True(Scenes.EnterBattle(1), "the battle did not load");
		FormatEffect effect = SceneManager.instance.tFormatEffect;
		// Seats 0 and 1 are exchanged by the drag; seats 2 and 3 keep their order.
		Assert.Equal(new[] { 1, 0, 2, 3 }, effect.AttackIndex);
		Assert.Equal(1.05f, effect.XiaoXiao.ratioForce, 4);
		Assert.Equal(1.1f, effect.GOODS[1].ratioStrong, 4);
	}
}
