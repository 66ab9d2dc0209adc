/*
 * Scrolls an NGUI draggable panel so the item picked by a ButtonPosition value comes into view.
 * The static instance lets other code call MoveByPosition once Start has fetched the panel.
 */
using UnityEngine;

public class DragePanelMove : MonoBehaviour {

	public static DragePanelMove mIns;

	public bool isVertical = false;
	
	private UIDraggablePanel uidrageablePanel;

	public int totalCount = 10;
	public int currentCount = 4;

	// Use this for initialization
	void Awake() {
		mIns = this;
	}

	void Start () {
		uidrageablePanel = this.gameObject.GetComponent<UIDraggablePanel>();
	}

	public void MoveByPosition(ButtonPosition epos)
	{
		int nTarCount = (int)epos;
		// Targets at or below currentCount need no scroll and are ignored, as is any call made
		// before Start finds the panel.
		if(nTarCount > currentCount && uidrageablePanel != null)
		{
			// Maps the target onto the 0..1 drag range: with totalCount 10, currentCount 4 and
			// target 7, 1/6 × 3 gives 0.5.
			float nValue = 1f / (totalCount - currentCount) * (nTarCount - currentCount);
			if(!isVertical)
				uidrageablePanel.SetDragAmount(nValue, 0f, false);
			else
				uidrageablePanel.SetDragAmount(0f, nValue, false);
			uidrageablePanel.scale = new Vector3(0f,0f,0f);
		}
	}
}
