/*
 * Field-only level record that owns a list of Weakens entries, each holding three integers. The
 * list starts out empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhenexpData {
    public int nID;
    public int nLv;
    public int nFrontstatus;
    public int nMidstatus;
    public int nBackstatus;
    public int nExp;
    public int nItemID;
    public int yuanbao;
    public int nMoney;
    public List<Weakens> ListweakenZX=new List<Weakens>();
}
public class Weakens {
    public int typeid;
    public int nweakenId;
    public int nweakenstatus;
}
