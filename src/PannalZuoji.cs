/*
 * Keeps the first instance to wake as PannalZuoji.instance, exposing its four labels.
 */
using UnityEngine;

public class PannalZuoji : MonoBehaviour {

	public static PannalZuoji instance;
	public UILabel shanbi;
	public UILabel sudu;
	public UILabel mingzhong;
	public UILabel baojishanghai;
	void Awake ()
	{
		if (instance == null) {
			instance = this;	
		}
	}
}
