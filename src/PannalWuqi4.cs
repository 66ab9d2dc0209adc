/*
 * Keeps the first instance to wake in the static instance field, exposing seven labels; later
 * copies do not replace it.
 */
using UnityEngine;

public class PannalWuqi4 : MonoBehaviour {

	public static PannalWuqi4 instance;
	public UILabel label1;
	public UILabel label2;
	public UILabel label3;
	public UILabel label4;
	public UILabel label5;
	public UILabel label6;
	public UILabel label7;

	void Awake ()
	{
		if (instance == null) {
			instance = this;	
		}
	}
}
