/*
 * Mirrors Manager.WebServer.LoadObjectProcess, a 0 to 1 fraction, on a slider and a percent label.
 * Once it reaches 1, it stops polling, hides the slider and shows a clickable button.
 */
using UnityEngine;

public class LoadingSlider : MonoBehaviour {

	public GameObject butgo;
	public UISlider slider;
	public UILabel label;
	public BoxCollider box;
	bool isStart = true;
	
	// Use this for initialization
	void Start () {
		// Kept off until loading ends so the button cannot be clicked early.
		box.enabled = false;
	}
	void FixedUpdate () {
		if(isStart)
		{
			// The "0" format rounds, so 0.456 shows as 46%.
			label.text = "加载中 "+(Manager.WebServer.LoadObjectProcess*100).ToString("0")+"%";
			slider.sliderValue = Manager.WebServer.LoadObjectProcess;
			if(Manager.WebServer.LoadObjectProcess>=1)
			{
				isStart = false;
				box.enabled = true;
				butgo.SetActive(true);
				slider.gameObject.SetActive(false);
			}	
		}
	}
}
