using UnityEngine;

/// <summary>
/// Attaching this script will cause a level of specified name to load when the button gets clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;

    public LoadLevelOnClick() { }

	/// <summary>
	/// NGUI calls this by name when clicked.
	/// </summary>
	void OnClick ()
	{
		// A null or empty name makes clicks do nothing.
		if (!string.IsNullOrEmpty(levelName))
		{
            ManagerController.my.Go(scentype.zhuye, levelName, 0);
		}
	}
}
