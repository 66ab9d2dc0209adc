/*
 * Field-only ranking row. nPID is a long, and every other number is an int.
 */
using UnityEngine;

public class RankListData
{
    public long nPID;
    public string strName;
    public int nLv;
    public int nBattle;
    public int nExp;
    public int nHurt;
    public int nPortrait;
    public int nHas;
}
