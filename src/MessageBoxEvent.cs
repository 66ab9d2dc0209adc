/*
 * Caches the sibling MessageBoxCtr on wake, and ExitClick hides the message box when one was
 * found.
 */
using UnityEngine;

public class MessageBoxEvent : MonoBehaviour
{

    private MessageBoxCtr ctr;

    void Awake()
    {
        ctr = gameObject.GetComponent<MessageBoxCtr>();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    private void ExitClick()
    {
        if (ctr == null) return;
        ctr.SetMessageBoxActive(false);
    }
}
