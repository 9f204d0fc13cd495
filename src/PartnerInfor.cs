using UnityEngine;

/// <summary>
/// Plain data record with no logic; callers fill every field, and talkContext may be null until one
/// is set.
/// </summary>
public class PartnerInfor{
	public string partnerId;			//角色Id 
	public string[] talkContext;		//角色交谈内容
	public bool isUnlock;				//角色开放与否
	public MoneyType buyType;			//角色购买类型
	public int partnerCost;				//角色花费数量
	public string buyMode;				//角色购买方式（类型）
	public string partnerName;			//角色名称
	public string partnerDesc;			//角色描述
	public string hp;
	public string attack;
	public string speed;
	
}
