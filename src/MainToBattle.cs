using UnityEngine;

public class MainToBattle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the JSON scene immediately when this object starts.
		Application.LoadLevel("JSON");
	}
	
	// Update is called once per frame
	void Update () {

	}
}
