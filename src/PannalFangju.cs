/*
 * Keeps the first instance to wake as PannalFangju.instance, exposing its four labels to other
 * code.
 */
using UnityEngine;

public class PannalFangju : MonoBehaviour {

	public static PannalFangju instance;
	public UILabel wulifangyu;
	public UILabel fashufangyu;
	public UILabel shengming;
	public UILabel shanbi;

	void Awake ()
	{
		if (instance == null) {
			instance = this;	
		}
	}
}
