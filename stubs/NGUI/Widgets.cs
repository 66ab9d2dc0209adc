// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite and kin, UITexture, UIAtlas): they only keep the values set on them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public Texture mainTexture;
	public Vector3 relativeSize = Vector3.one;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

public class UITexture : UIWidget { }

public class UIAtlas : MonoBehaviour { }
