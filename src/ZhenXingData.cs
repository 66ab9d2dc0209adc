/*
 * Field-only record. nUnlockItem starts with three slots and nPailie with nine, all zero until
 * filled.
 */
using UnityEngine;

public class ZhenXingData {
    public int nID;
    public string strName;
    public string strDes;
    public string strZXName;
    public string strIcoName;
    public string strBackground;
    public int nMaxLevel;

    public int[] nUnlockItem = new int[3];
    public int[] nPailie = new int[9];
}
