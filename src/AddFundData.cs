/*
 * Two field-only data classes. AddFundData creates each of its five arrays with two slots, so the
 * valid indexes are 0 and 1.
 */
using UnityEngine;

public class AddFundData{
	public int nID;
	public int nRMB;
	public int[] nType = new int[2];
	public int[] nValue = new int[2];
	public string[] strIcon = new string[2];
	public string[] strTuJi = new string[2];
	public string[] strContent = new string[2];
}




public class GetGiftRecord{
	public int nID;
	public int nGot;
}
