/*
 * When the screen is proportionally taller than the 640×960 reference, raises the UIRoot
 * manualHeight in proportion to that taller aspect.
 */
using UnityEngine;

public class AotoScale : MonoBehaviour {
	UIRoot root;
	public int defaultHeight=960;
	public int defaultWeight=640;
	
	public bool isOld=true;
	public int oldHeight=800;
	// Use this for initialization
	void Awake () {
		root=gameObject.GetComponent<UIRoot>();
		if((float)Screen.height/(float)Screen.width>(float)defaultHeight/(float)defaultWeight)
		{
			if(isOld)
			{
				int height=(int)(defaultWeight*((float)Screen.height/(float)Screen.width));
				// Example: a 640×1136 screen gives height 1136, and 1136*800/960 truncates to 946.
				root.manualHeight=height*oldHeight/defaultHeight;
			}
			else
			{
				root.manualHeight=(int)( defaultWeight*((float)Screen.height/(float)Screen.width));
			}
		}
	}
	
}
