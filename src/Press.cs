using UnityEngine;

/// <summary>
/// Button message of the game's own lists and buttons: when its object is tapped, functionName is
/// sent to target (to its own object when target is unset), with the tapped object as the
/// argument, as NGUI's UIButtonMessage does. The list builders set target at run time.
/// </summary>
public class Press : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }
        GameObject go = (target != null) ? target : gameObject;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
