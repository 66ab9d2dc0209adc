using UnityEngine;

public class LoginToMain : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Switches to the main scene as soon as this object starts.
		ManagerController.my.Go(scentype.zhuye,"zhuye",0);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
