/*
 * Points this object's UIStretch at the camera under "UI_Button/Buttons_Camera" of the persistent
 * object, reassigning it whenever the reference becomes null.
 */
using UnityEngine;

public class FindCamera : MonoBehaviour {

    GameObject dontdestry;
    Transform nCamera;
    UIStretch uiStretch ;

	void Start () {
        dontdestry = GameObject.Find("DontDestory");
        nCamera = dontdestry.transform.FindChild("UI_Button/Buttons_Camera");
        uiStretch = this.GetComponent<UIStretch>();
        uiStretch.uiCamera = nCamera.camera;
	}
	
	void Update () {
        if(uiStretch.uiCamera == null)
        {
		    uiStretch.uiCamera = nCamera.camera;
        }
	}
}
