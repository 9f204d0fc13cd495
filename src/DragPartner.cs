/*
 * Lets a partner icon in the formation screen be dragged, and swaps it with another icon of the
 * same formatId when dropped on it. While dragging, the icon follows the touch or mouse and keeps
 * its z. The trigger callbacks record the overlapped icon as target. On release, CheckSeat swaps
 * parents and seats if a target is set, then snaps the icon to defaultPos.
 */
using UnityEngine;

public class DragPartner : MonoBehaviour {

	private GameObject target;
	public GameObject childPart;
	private bool isChanged;
	public Partner tPartner;
	public Seat tSeat;
	public int formatId;
	
	public bool isUseableCheck; // 伙伴是否可编辑
	
	private int Layer_Move = 10;
	public Vector3 defaultPos = new Vector3(0,0,-0.2f);
	
	public Camera viewCamera;

	// Use this for initialization
	void Start () {
		viewCamera = MainUI.Instance.uiCamera.camera;
	}
	
	void OnMouseDrag(){
		if(isUseableCheck){
			Vector3 mousePosition;
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
				Vector3 newPos = viewCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
				transform.position = new Vector3(newPos.x,newPos.y,transform.position.z);
			}else{
				mousePosition = viewCamera.ScreenToWorldPoint(Input.mousePosition);
				transform.position = new Vector3(mousePosition.x,mousePosition.y,transform.position.z);
			}
		}
	}
	
	void OnMouseUp(){
		CheckSeat();
	}
	
	
	void OnTriggerEnter(Collider collider){
		// Only an overlapped icon whose formatId matches becomes the swap target.
		if(collider.GetComponent<DragPartner>().formatId == formatId){
			target = collider.gameObject;
			isChanged = true;
		}
	}
	
	
	void OnTriggerExit(Collider collider){
		if(collider.gameObject == target){
			target = null;
			isChanged = false;
		}
	}
	
	
	/// <summary>
	/// Exchanges parents and tSeat with the target and moves the target to defaultPos. This icon is
	/// placed by CheckSeat afterwards.
	/// </summary>
	void ChangeSeat(){
		Seat tSeat1 = target.GetComponent<DragPartner>().tSeat;
		Transform tranTarget = target.transform.parent;
		target.transform.parent = transform.parent;
		target.GetComponent<DragPartner>().tSeat = tSeat;
		tSeat = tSeat1;
		transform.parent = tranTarget;
		target.transform.localPosition = defaultPos;
		
		//通知管理类更换位置
		FormationType form = transform.parent.parent.GetComponent<Formation>().tFormationType;
		
		// Reads the Formation from the grandparent after the swap and passes both partners with
		// their new seats.
		MainUI.Instance.ChangeFormationSeat(form,tPartner,tSeat,target.GetComponent<DragPartner>().tPartner,target.GetComponent<DragPartner>().tSeat);
		
		//对阵型表单进行刷新
		UIPanelPartner.ins.UpdateFormatDesc();
		
	}
	
	//拖动完成后对当前位置进行检查
	public void CheckSeat(){
		if(isChanged){
			ChangeSeat();
		}
		// The icon always snaps back to defaultPos, so a drop away from a target returns it to its
		// own seat.
		transform.localPosition = defaultPos;
	}
}
