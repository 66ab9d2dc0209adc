/*
 * Hides DontDestory/UI_Button if it exists, waits 50 seconds, loads SelectRole and re-activates
 * the object. If the button is not found, the DontDestory root is re-activated instead. MySkip
 * skips the wait.
 */
using UnityEngine;
using System.Collections;

public class WaiteAliter : MonoBehaviour {
    GameObject GetDontDes = null;
	IEnumerator Start () 
    {
        GetDontDes = GameObject.Find("DontDestory/UI_Button");
        if (GetDontDes != null)
        {
            GetDontDes.SetActive(false);
        }
        else
        {
            GetDontDes = GameObject.Find("DontDestory");
        }

        yield return new WaitForSeconds(50f);

        Application.LoadLevel("SelectRole");
        GetDontDes.SetActive(true);
	}


    IEnumerator MySkip()
    {
        Application.LoadLevel("SelectRole");
        yield return 1;
        // Runs one frame after LoadLevel, because of the yield.
        GetDontDes.SetActive(true);
    }
}
