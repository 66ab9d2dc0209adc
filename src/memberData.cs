/*
 * Ties an id and an index to a Unity GameObject reference.
 */
using UnityEngine;

public class memberData
{
    public int nID;
    public int nIndex;
    public GameObject obj;
	
}
