/*
 * Creates one copy of the botton prefab as a child named UI_Button at local z -400, points each
 * UIButtonMessage inside it at the MessageMain object, and shows or hides the copy by scene name;
 * OnLevelWasLoaded repeats that scene check whenever a new level loads.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {
	public GameObject botton;
	
	public static ButtonControl my;
	public bool firstLoadBotton;
	 private GameObject clone;

	// Use this for initialization
	void Awake () {
        
		my = this;
		firstLoadBotton = true;
		if(firstLoadBotton && botton)
		{
			clone = Instantiate(botton) as GameObject;
			clone.name = "UI_Button";
			
			clone.transform.parent = transform;
			clone.transform.localPosition = new Vector3(0,0,-400);
			FindUIBM();
			CheakLevelName(Application.loadedLevelName);	
			firstLoadBotton = false;	
		}
	}
	
	public void IsOpen(bool flag)
	{
		clone.SetActive(flag);
	}
	
	void OnLevelWasLoaded()
	{
		if(clone){
			CheakLevelName(Application.loadedLevelName);
		}
	}
	void FindUIBM()
	{
		if(clone)
		{
			UIButtonMessage[] messags = clone.transform.GetComponentsInChildren<UIButtonMessage>();
		    foreach(UIButtonMessage bm in messags)
			{
				bm.target = GameObject.Find("MessageMain");
			}
		}
	}
	
	void CheakLevelName(string name)
	{
		switch(name)
		{
            case "LOGO":
            case "LOGO2":
            case "SelectRole":
            case "Loading":
            case "Fight":
            case "denglu":
            case "Battle": clone.SetActive(false); break;
            // Scenes not listed above show the copy, and the message target is looked up again so
            // that it refers to the MessageMain object of the scene just loaded.
            default: clone.SetActive(true); FindUIBM(); break;
		}
	}
}
