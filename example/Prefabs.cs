using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builders of the prefabs the menu code loads through Resources.Load(path, typeof(GameObject)):
/// the objects with the components the code takes from the instance it makes.
/// </summary>
public static class Prefabs
{
	/// <summary>Registers every menu prefab path.</summary>
	public static void RegisterMenu()
	{
		Host.RegisterPrefab("UI/Tips_Once", TipsOnce);
		Host.RegisterPrefab("UI/Tips_FirstGame", TipsFirstGame);
		Host.RegisterPrefab("UI/S_Gold", Gold);
		Host.RegisterPrefab("UI/QuiteGame", QuitPrompt); // MainUI.quitPromptPath

		// The display-only bullets of the hero and partner previews (CartShowManager.GetCart).
		RegisterCart("Carts/Cart_PlayerZFShow", CartShowType.PlayerZF);
		RegisterCart("Carts/PartnerTwoShow", CartShowType.PartnerTwo);
		RegisterCart("Carts/PartnerThreeShow", CartShowType.PartnerThree);
		RegisterCart("Carts/PartnerFourShow", CartShowType.PartnerFour);
		foreach (CartShowType type in Enum.GetValues(typeof(CartShowType)))
		{
			string name = type.ToString();
			if (name.StartsWith("P_", StringComparison.Ordinal))
			{
				RegisterCart("Carts/Show_" + name, type);
			}
		}
	}

	static void RegisterCart(string path, CartShowType type)
	{
		Host.RegisterPrefab(path, () => Cart(path, type));
	}

	static GameObject Cart(string path, CartShowType type)
	{
		GameObject go = Sprite(path.Substring(path.LastIndexOf('/') + 1), null).gameObject;
		CartShowNormal cart = Add<CartShowNormal>(go);
		Set(cart, "tCartShowType", type);
		cart.isCanMove = true;
		FillPlaceholders();
		return go;
	}

	/// <summary>The paid one-shot skill upgrade offer (UIPanelSkill.ButtonOnce).</summary>
	static GameObject TipsOnce()
	{
		Tips_Once tips = New<Tips_Once>("Tips_Once", null);
		tips.t_Count = Label("T_Count", tips.transform);
		Button("B_Once", tips.transform, new Vector3(0, -2f, -1f), tips.gameObject, "B_Once");
		Button("B_Close", tips.transform, new Vector3(3f, 3f, -1f), tips.gameObject, "B_Close");
		FillPlaceholders();
		return tips.gameObject;
	}

	/// <summary>The first-game notice shown after the daily reward (UIDayReward.GetDayRewards).</summary>
	static GameObject TipsFirstGame()
	{
		Tips_FirstGame tips = New<Tips_FirstGame>("Tips_FirstGame", null);
		Sprite("Bottom", tips.transform);
		Button("B_Receive", tips.transform, new Vector3(0, -3f, -1f), tips.gameObject, "ButtonReceive");
		FillPlaceholders();
		return tips.gameObject;
	}

	/// <summary>A gold coin of the discount offers' shower (Discount_Tip.GoldDrop).</summary>
	static GameObject Gold()
	{
		GameObject go = Sprite("S_Gold", null).gameObject;
		Add<GoldDrop>(go);
		FillPlaceholders();
		return go;
	}

	/// <summary>The quit prompt (UIQuiteGame): confirm quits, close dismisses it.</summary>
	static GameObject QuitPrompt()
	{
		UIQuiteGame quit = New<UIQuiteGame>("UIQuiteGame", null);
		Sprite("Bottom", quit.transform);
		Button("B_Confirm", quit.transform, new Vector3(-1.5f, -2f, -1f), quit.gameObject, "QuiteConfirm");
		Button("B_Close", quit.transform, new Vector3(1.5f, -2f, -1f), quit.gameObject, "Close");
		FillPlaceholders();
		return quit.gameObject;
	}
}
