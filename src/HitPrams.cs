/*
 * Carries the result, action, acting object, target object and skill of one hit together as one
 * value.
 */
using UnityEngine;

public struct HitPrams
{
	public ResultData result ;
	public ActionData Act;
	public GameObject obj;
	public GameObject tar;
	public SkillData skill;

	public HitPrams(ResultData result,ActionData act,GameObject obj,GameObject tar,SkillData skill)
	{
		this.result = result ;
		Act = act;
		this.obj = obj;
		this.tar = tar;
		this.skill = skill;

	}
}
