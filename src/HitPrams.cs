using UnityEngine;

/// <summary>
/// Bundles one hit: its result, the action, the acting object, the target and the skill.
/// </summary>
public struct HitPrams
{
	public ResultData result ;
	public ActionData Act;
	public GameObject obj;
	public GameObject tar;
	public SkillData skill;

	public HitPrams(ResultData parms,ActionData parms1,GameObject parms2,GameObject parms3,SkillData parms4)
	{
		result = parms ;
		Act = parms1;
		obj = parms2;
		tar = parms3;
		skill = parms4;

	}
}
