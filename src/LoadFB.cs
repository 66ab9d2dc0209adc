using UnityEngine;

public class LoadFB : MonoBehaviour {

	public LoadFB()
	{
	}
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
	
	}
	
	/// <summary>
	/// Only the object named "Friend_Button" opens the fb scene; clicks from any other sender are
	/// ignored.
	/// </summary>
	void FB_ButtonClick(GameObject Obj)
	{
		if (Obj.name == "Friend_Button")
		{
			ManagerController.my.Go(scentype.fb, "fb", 0);
		}
	}
}
