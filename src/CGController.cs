using UnityEngine;

public class CGController : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
		// Unloads unreferenced assets and forces a garbage collection as soon as this object
		// wakes.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
}
