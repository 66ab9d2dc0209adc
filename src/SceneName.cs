using UnityEngine;

public class SceneName : MonoBehaviour {
    public CommonData cdata;
	// Use this for initialization
	void Start () {
        // Throws if "DontDestory" or its CommonData is missing when the scene starts.
        cdata =  GameObject.Find("DontDestory").GetComponent<CommonData>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
