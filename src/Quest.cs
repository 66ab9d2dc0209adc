/*
 * Shows one announcement and resizes its box collider to fit the wrapped description text.
 */
using UnityEngine;

public class Quest : MonoBehaviour {

	public UILabel labelTitle;
	public UILabel labelDescript;
	public BoxCollider mcollider;

	public void Show(Announce an)
	{
		print(labelDescript.relativeSize.x + "*******" + labelDescript.relativeSize.y);
		// The NGUI color tags color only the bracketed ID, and [-] restores the label's color for
		// the title.
		labelTitle.text = "[66FA33][" + an.ID + "][-]" + an.Title;
		labelDescript.text = an.Descript;
		print(labelDescript.relativeSize.x + "*******" + labelDescript.relativeSize.y);
		mcollider.size = new Vector3(labelDescript.relativeSize.x, labelDescript.relativeSize.y, 1);
		// The box extends right and down from the label origin. A 300×40 size gives center (150,
		// -20), and z -10 places it in front.
		mcollider.center = new Vector3(labelDescript.relativeSize.x / 2, -labelDescript.relativeSize.y / 2, -10);

	}
}
