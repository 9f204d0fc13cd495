/*
 * ClickSkill disables its own collider, shows the selection marker, and passes id and itself to
 * uiPanelSkill.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour {
	
	public int id;
	public GameObject[] points;
	public UIPanelSkill uiPanelSkill;
	public GameObject s_BeSelect;
	
	private bool isOpen;
	
	void ClickSkill(){
		collider.enabled = false;
		s_BeSelect.SetActive(true);
		uiPanelSkill.SelectSkill(id,this);
	}
	
}
