/*
 * Moves arrowChild to the given local z while keeping its x and y.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    public Transform arrowChild;

    public void SetChild(int positionZ)
    {
        arrowChild.localPosition = new Vector3(arrowChild.localPosition.x, arrowChild.localPosition.y, positionZ);
    }

}
