/*
 * Plays a sprite flip-book: every fps seconds it sets the sprite name to the current animation's
 * prefix plus a frame number, and a click switches to the next animation, wrapping to the first.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour {
	public int index = 1;
	private UISprite sprite;
	public string[] aninations;
	public int[] aninationslength;
	public float fps;
	public int cutindex;
	// Use this for initialization
	void Start () {
		sprite = gameObject.GetComponent<UISprite>();
		UIEventListener.Get(this.gameObject).onClick = (GameObject go) =>
		{
			if(cutindex+1==aninations.Length)
			{
				cutindex = -1;
			}
			cutindex++;
			index = 1;
		};
		// fps is used as the repeat interval in seconds, not as a frame rate.
		InvokeRepeating("AnimationTexture",0,fps);	
	}
	
	public void AnimationTexture()
	{		
		// Frames run from 1 to aninationslength[cutindex]; with length 3 the names go X1, X2, X3,
		// and index 4 resets to 1.
		if(aninationslength[cutindex]==index-1)
		{
			index = 1;
		}
		sprite.spriteName = aninations[cutindex]+index;
		sprite.MakePixelPerfect();
		index++;
	}
	
		
	// Update is called once per frame
	void Update () 
	{
		
	}
}
