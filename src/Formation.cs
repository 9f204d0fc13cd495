/*
 * Lays out a formation. It activates the one player model chosen by MainUI and moves four partners
 * into seats in the order given by tFormation. Each partner's usability is then applied unless the
 * formation is locked.
 */
using UnityEngine;

public class Formation : MonoBehaviour {

	public FormationType tFormationType;
	public GameObject[] seats;
	public GameObject[] partners;
	public GameObject[] players;
	
	public string[] tFormation;//设定阵型
	public bool[] tStatuses;//获取阵型角色状态
	public bool isActive;
	public GameObject s_Lock;
	
	public void InitFormation()
	{
		int tPlayer=MainUI.Instance.GetEffectPlayer();
		// Exactly one of the five players is shown: the one whose index equals GetEffectPlayer.
		for(int i=0;i<5;i++)
		{
			if(i==tPlayer)
			{
				players[i].SetActive(true);
			}else
			{
				players[i].SetActive(false);
			}
		}
		
		for(int i=0;i<4;i++)
		{
			// tFormation[i] names the partner for seat i. For example, {"2","0","3","1"} puts
			// partners[2] in seat 0.
			int index=int.Parse(tFormation[i]);
            partners[index].transform.parent = seats[i].transform;
			DragPartner dragPartner=partners[index].GetComponent<DragPartner>();

            partners[index].transform.localPosition = dragPartner.defaultPos;
			
			dragPartner.tSeat=(Seat)i;
			// tStatuses is indexed by partner index, not by seat.
			dragPartner.isUseableCheck=tStatuses[index];
			
			// s_Lock gets the same value on every pass, since it depends only on isActive.
			if(isActive==false)
			{
				dragPartner.childPart.SetActive(false);
				s_Lock.SetActive(true);
			}else
			{
				dragPartner.childPart.SetActive(dragPartner.isUseableCheck);
				s_Lock.SetActive(false);
			}
			
		}
	}
}
