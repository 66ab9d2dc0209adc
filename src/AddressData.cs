/*
 * Stores an id, an IP string, a port and a name, with no checks on any of them.
 */
using UnityEngine;

public class AddressData
{
	public int nID;
	public string strIP;
	public int nPort;
	public string strName;
}
