/*
 * Shows the first splash texture full-height and centered, using a legacy GUITexture. Any earlier
 * object with the same name is destroyed first, so only one logo object exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewLaoding : MonoBehaviour {
	
	private const string STR_LogoTexture = "Logo texture";
	
	static private Vector3 zeroPosition = new Vector3(0.5f, 0.5f, 0.0f);
	static private Vector3 ratioIndependentScale = new Vector3(1.0f, 1.0f, 1.0f);
	static private Vector3 fadingPosition = new Vector3(0.5f, 0.5f, 10.0f);
	static private Vector3 noScalingScale = new Vector3(0f, 0f, 1f);
	private GameObject ssLogo;
    public List<Texture> SplashScreenContents;
    public Texture PitchBlackTexture;
	// Use this for initialization
	void Start () {

		GameObject temp = GameObject.Find(STR_LogoTexture);
        if (temp != null)
        {
        	Destroy(temp);
		}
        ssLogo = new GameObject(STR_LogoTexture);
		ssLogo.AddComponent<GUITexture>();
		// SplashScreenContents needs at least one element.
		ssLogo.guiTexture.texture = SplashScreenContents[0];
        // Width is scaled to the screen height and keeps the aspect ratio, in integer math. A
        // 1024×512 texture on a 768-pixel-high screen gives width 1536, x -768 and y -384,
        // centered on the anchor.
        ssLogo.guiTexture.pixelInset =new Rect((0 - SplashScreenContents[0].width * Screen.height / SplashScreenContents[0].height / 2), (0 - Screen.height / 2) , (SplashScreenContents[0].width * Screen.height / SplashScreenContents[0].height), Screen.height);
		
		// x and y of 0.5 put the anchor at the screen center, and z 10 sets draw order among GUI
		// elements.
		ssLogo.transform.position = fadingPosition;
		// A zero x/y scale makes the GUITexture size come only from pixelInset.
		ssLogo.transform.localScale = noScalingScale;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
