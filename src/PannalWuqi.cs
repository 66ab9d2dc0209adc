/*
 * Keeps the first instance to wake in the static instance field, exposing its five labels to other
 * code.
 */
using UnityEngine;

public class PannalWuqi : MonoBehaviour {

	public static PannalWuqi instance;
	public UILabel wuligongji;
	public UILabel fashugongji;
	public UILabel mingzhong;
	public UILabel baojishanghai;
	public UILabel baojijilv;

	void Awake ()
	{
		if (instance == null) {
			instance = this;	
		}
	}
}
