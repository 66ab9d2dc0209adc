/*
 * Field-only PVP entry. cardID is created with five slots and teamID with nine, so their indexes
 * run 0 to 4 and 0 to 8.
 */
using UnityEngine;

public class PVPData{
	public int battleValue;
	public string name;
	public int rank;
	public int headIcon;
	public bool canBeChanenge;
	public int zXID;
	public int Level;
	public int Honour;
	public int[] cardID = new int[5];
	public int[] teamID = new int[9];
}
