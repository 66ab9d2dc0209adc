/*
 * Holds nID and nId as two distinct fields, plus arrays of five and nine slots.
 */
using UnityEngine;

public class ZhenXingValue {
    public int nID;
    public int nExp;
    public int nLev;
    public int nId;
    public int[] nCard = new int[5];
    public int[] nPos = new int[9];
}
