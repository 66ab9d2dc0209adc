/*
 * Singleton announcement panel. Show fills a UITable with one Quest row per entry in
 * LoadData.mIns.announce. Showing moves the panel to a visible local position, and hiding moves it
 * far up the y axis. The isFirstIn flag limits the build to once, and Show(true) resets the flag
 * so the next call rebuilds.
 */
using UnityEngine;

public class AnnouncementBox : MonoBehaviour {
	
	
	public static AnnouncementBox mIns;
	
	public Quest questPrefebs;
	public UITable uiTabel;
	public GameObject buttonCancel;
	public bool isFirstIn=true;
	// Use this for initialization
	void Awake()
	{
		// mIns is overwritten by whichever instance wakes last.
		mIns=this;
	}
	void Start () {
		UIEventListener.Get (buttonCancel).onClick += CancelClick;
	}
	
	public void Show(bool isShow)
	{
		if(isShow)
		{
			// Allows the list to be built again. Rows already under the table are replaced.
			isFirstIn=true;
			Show();
		}
			
	}
	
	public void Show()
	{
		// Does nothing when there are no announcements or the list was already built, so repeated
		// Show() calls keep the existing rows.
		if(isFirstIn&&LoadData.mIns.announce.Count>0)
		{
			isFirstIn=false;
			transform.localPosition = new Vector3(0,0,-100);
			// Walks the children backwards so index c stays valid while removing. Only children
			// that carry a Quest are removed. Unparenting first keeps them out of Reposition,
			// because Destroy only takes effect at the end of the frame.
			for(int c=uiTabel.transform.childCount-1;c>=0;c--)
			{
				Transform child = uiTabel.transform.GetChild(c);
				if(child.GetComponent<Quest>()!=null)
				{
					child.parent = null;
					Destroy(child.gameObject);
				}
			}
			for(int i=0;i<LoadData.mIns.announce.Count;i++)
			{
				Quest quest= Instantiate(questPrefebs) as Quest;
				quest.transform.parent = uiTabel.transform;
	        	quest.transform.localScale = new Vector3(2f,2f,2f);
				quest.transform.localPosition = new Vector3(0f,0f,0f);
				quest.gameObject.name="Quest"+i;
				quest.Show(LoadData.mIns.announce[i]);
			}
			
			uiTabel.Reposition();
		}
	}
	
	public void Hide()
	{
		// Hiding moves the panel off-screen instead of deactivating it, so the built rows survive
		// until the next rebuild.
		transform.localPosition = new Vector3(0,2000000,-100);
	}
	
	void CancelClick(GameObject go)
	{
		Hide();
	}
	
	void OKClick(GameObject go)
	{
		Hide();
	}
}
