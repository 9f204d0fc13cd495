/*
 * Forwards its own slot index tIndex to panel_Draw.ButtonDraw when B_Draw is invoked.
 */
using UnityEngine;

public class DrawItem : MonoBehaviour {

	public tk2dSprite bottom;
	public GameObject effect;
	public tk2dSprite item;
	public tk2dTextMesh tCount;
	public int tIndex;
	
	public Panel_Draw panel_Draw;
	
	void B_Draw()
	{
		panel_Draw.ButtonDraw(tIndex);
	}
	
}
