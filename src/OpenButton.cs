/*
 * Tracks whether a button is unlocked and shows the lock sprite only while it is locked. Start
 * hides the sprite without changing isOpen.
 */
using UnityEngine;

public class OpenButton : MonoBehaviour {

	public UISprite spriteLock;
	public bool isOpen = false;
	public LockButton lockButton;

	void Start()
	{
		spriteLock.enabled = false;
	}

	public void Open()
	{
		spriteLock.enabled = false;
		isOpen = true;
	}

	public void Lock()
	{
		spriteLock.enabled = true;
		isOpen = false;
	}
}
