/*
 * Shows a one-to-three star rating on three UISprites. Init also moves the object to a fixed local
 * position before setting the stars, while EInit only sets the stars and keeps the current
 * position.
 */
using UnityEngine;

public class SatrMeeage : MonoBehaviour {
    public UISprite sp1;
    public UISprite sp2;
    public UISprite sp3;
    // Use this for initialization
    void Start () {
	    
	}
	public void Init(int starCount)
    {
        // The position is local, so it is relative to the parent. Init always places the stars at
        // (-5, 86, 10) in that parent's space.
        this.gameObject.transform.localPosition = new Vector3(-5, 86, 10);
        sinit(starCount);
    }
    public void EInit(int starCount)
    {
        sinit(starCount);
    }
    /// <summary>
    /// starCount is the number of lit stars, 1 to 3: lit stars use "star2" and the rest "star1",
    /// so 2 gives star2, star2, star1.
    /// </summary>
    void sinit(int starCount)
    {
        switch (starCount)
        {
            case 1:
                sp1.enabled = true;
                sp1.spriteName = "star2";
                sp2.enabled = true;
                sp2.spriteName = "star1";
                sp3.enabled = true;
                sp3.spriteName = "star1";
                break;
            case 2:
                sp1.enabled = true;
                sp1.spriteName = "star2";
                sp2.enabled = true;
                sp2.spriteName = "star2";
                sp3.enabled = true;
                sp3.spriteName = "star1";
                break;
            case 3:
                sp1.enabled = true;
                sp1.spriteName = "star2";
                sp2.enabled = true;
                sp2.spriteName = "star2";
                sp3.enabled = true;
                sp3.spriteName = "star2";
                break;
            // Any count outside 1 to 3, such as 0 or 4, disables all three sprites instead of
            // showing unlit stars. A rating of zero therefore shows nothing at all.
            default:
                sp1.enabled = false;
                sp2.enabled = false;
                sp3.enabled = false;
                break;
        }
    }
}
