/*
 * Drives the skills panel and reads results back from Skills.xml, where Saved joins a skill's
 * Level and Value. A successful upgrade is checked in the panel text, the point sprites and the
 * next battle's player stats. A refused or unpaid upgrade must leave the file, the gold and the
 * input lock as they were.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
	/// <summary>Past the tutorial, the skills panel opened from the hub, skill id picked.</summary>
	UIPanelSkill OpenSkill(int id)
	{
		OpenHub();
		Scenes.Tap("PlayerSelect/Bottom_Lower/B_Skill");
		Scenes.Tap("Skill/Skill_Main/Skill_" + id);
		return UIMainManager.Instance.uiPanelSkill;
	}

	/// <summary>Level and Value of skill id in the saved Skills.xml.</summary>
	string Saved(int id)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(dataPath, "Skills.xml"));
		// The XPath selects the Skill whose Id child equals id. If no skill matches, node is null
		// and the next line throws.
		XmlNode node = doc.SelectSingleNode("Skills/Skill[Id='" + id + "']");
		return node.SelectSingleNode("Level").InnerText + " " + node.SelectSingleNode("Value").InnerText;
	}

	[Fact]
	public void AnUpgradeWithEnoughGoldChangesSkillsXmlAndTheNextBattle()
	{
		UIPanelSkill sk = OpenSkill(1001);
		Assert.Equal("铁甲 Lv0", sk.skillTitle.text);
		Assert.Equal("1000", sk.goldCount.text);

		Scenes.Tap("Skill/B_Upgrade");
		// 22000 less the 1000 price shown; the next level's price is 2000.
		Assert.Equal(21000, MainUI.Instance.GetGoldCount());
		Assert.Equal("1 0.1", Saved(1001));
		Assert.Equal("Point2", sk.skillsIcon[0].points[0].GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("铁甲 Lv1", sk.skillTitle.text);
		Assert.Equal("2000", sk.goldCount.text);

		// A one-tier skill fills its last point at level 5.
		Scenes.Tap("Skill/Skill_Main/Skill_1006");
		MenuSetup.Save("Gold", "100000");
		// Five upgrades take skill 1006 from 0 to level 5, filling points 0 to 4 of skillsIcon[5],
		// after which the confirm button hides.
		for (int i = 0; i < 5; i++)
		{
			Scenes.Tap("Skill/B_Upgrade");
		}
		Assert.Equal("5 0.1", Saved(1006));
		Assert.Equal("Point2", sk.skillsIcon[5].points[4].GetComponent<tk2dSprite>().spriteName);
		Assert.False(sk.buttonConfirm.activeSelf);

		Assert.True(Scenes.EnterBattle(1), "the battle did not load");
		Assert.Equal(1.1f, SceneManager.instance.tPlayerInfo.LifeRate, 4);
		Assert.Equal(0.1f, SceneManager.instance.tPlayerInfo.fLight, 4);
	}

	[Fact]
	public void WithoutGoldNothingChangesAndTheOfferShows()
	{
		UIPanelSkill sk = OpenSkill(1001);
		MenuSetup.Save("Gold", "500");
		Scenes.Tap("Skill/B_Upgrade");

		Assert.True(UIMainManager.Instance.t_False.activeSelf);
		Assert.Equal(500, MainUI.Instance.GetGoldCount());
		Assert.Equal("0 0", Saved(1001));
		Assert.Equal("铁甲 Lv0", sk.skillTitle.text);
		Assert.True(MainUI.Instance.canClick);
	}

	[Fact]
	public void TheOneShotUpgradeDoesNothingWhenUnpaid()
	{
		OpenSkill(1002);
		Scenes.Tap("Skill/B_Once");
		Tips_Once offer = Scenes.First<Tips_Once>();
		Assert.Equal("12", offer.t_Count.text);

		Scenes.Tap(offer.transform.Find("B_Once").gameObject);
		Assert.Equal(new[] { "30000921242009:12" }, PaymentService.requests.ToArray());
		// The payment is only recorded, not answered as paid, so level and value stay at 0 0 and
		// the offer stays open.
		Assert.Equal("0 0", Saved(1002));
		Assert.True(offer != null);
		Assert.True(MainUI.Instance.canClick);
	}
}
