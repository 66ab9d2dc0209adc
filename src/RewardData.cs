/*
 * Declares four field-only classes for star rewards, random cases and adventures. StarRewardData
 * owns a list of StarArticle entries. adventureData keeps four separate integer lists, and each
 * one is created empty at construction. Nothing ties the lengths of those lists together, so any
 * code that pairs ncaseList with nrateList, or nrewardList with nR_rateList, by index has to check
 * both counts itself.
 */
using UnityEngine;
using System.Collections.Generic;
public class StarRewardData
{
	public long				nFbID;
	public int 				nTotalStar;
	public int				nRewardNum;
	public List<StarArticle> nStarArticleList = new List<StarArticle> ();
}

public class randomcaseData
{
	public long		nID;
	public int 		nType;
	public long 	nID_base;
	public int 		nID_bis;
	public string nRewardIcon;
	public string nimage;
	public string ndescribe;
	public string ntuji;
	public string nRewardDescribe;
}

public class adventureData
{
	public long		nID;
	public string	nName;
	public string 	nDescribe;
	public int		nMaxStep;
	public int		nBossCase;
	public string nBossImage;
	public long 	nNextID;
	public List<int> ncaseList = new List<int> ();
	public List<int> nrateList = new List<int> ();
	public List<int>  nrewardList = new List<int> ();
	public List<int>  nR_rateList = new List<int> ();
	public int		nSaler;
	public int		nSalerInStep;
	public string nditu;
}

public class StarArticle
{
	public int 	nRewardID;
	public int 	nType;
	public long	nID;
	public int	nQuantity;
	public int	nNeedNum;
	public string nIcon;
	public string ntuji;
	public string nexplain;
	public string ndescribe;
	
}
