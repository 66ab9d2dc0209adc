// Stand-in for NGUI's input controls (buttons, click listeners, checkboxes, input fields, sliders, scroll bars): only what the game calls.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>As in NGUI, the button's collider: a disabled button gets no touch.</summary>
	public bool isEnabled
	{
		get { return collider.enabled; }
		set { collider.enabled = value; }
	}
	[HideInInspector] public GameObject tweenTarget;
}

public class UIButtonMessage : MonoBehaviour
{
	// Hidden, so that the engine stand-in does not fill it with a child when it is left empty (empty: this object).
	[HideInInspector] public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject to = target != null ? target : gameObject;
		to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public static UICheckbox current;
	// Hidden like UIButtonMessage.target: left empty, nothing is told.
	[HideInInspector] public GameObject eventReceiver;
	public OnStateChange onStateChange;
	public string functionName = "OnActivate";
	[SerializeField] bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			UICheckbox previous = current;
			current = this;
			if (eventReceiver != null)
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			if (onStateChange != null) onStateChange(value);
			current = previous;
		}
	}

	void OnClick()
	{
		if (!enabled) return;
		isChecked = !isChecked;
	}
}

public class UIInput : MonoBehaviour
{
	[SerializeField] string mText = "";
	public bool selected;

	/// <summary>The typed text; it shows in the input's label.</summary>
	public string text
	{
		get { return mText; }
		set { mText = value; GetComponentInChildren<UILabel>().text = value; }
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}
