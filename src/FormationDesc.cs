/*
 * Describes one formation's text, lock state, price and stat strings.
 */
using UnityEngine;

public class FormationDesc {

	public string Name;
	public string Description;
	public string Character;
	public string CharDesc;
	public string Skill;
	public string SkillDesc;
	public bool isLock;
	public bool isActive;
	public string[] Content;
	public MoneyType tMoneyType;
	public string Price;
	public string toughness;
	public string attack;
	public string damage;
	public string hp;
	public string speed;
	
	public FormationDesc()
	{
		Name=string.Empty;
		Description=string.Empty;
		Character=string.Empty;
		CharDesc=string.Empty;
		Skill=string.Empty;
		SkillDesc=string.Empty;
		// A new description starts locked and inactive. Content has four null slots, and Price and
		// the stat strings stay null.
		isLock=true;
		isActive=false;
		Content=new string[4];
	}
}
