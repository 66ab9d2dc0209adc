/*
 * Keeps showing random tips. The coroutine draws an index that differs from the last one and waits
 * 4 to 8 seconds. It then adds a typewriter effect and sets the tip text. ShowOver starts the
 * cycle again.
 */
using UnityEngine;
using System.Collections;

public class TipsController : MonoBehaviour {

	public UILabel labelTip;
	private int lastNumber;
	private int currentNumber;

	public static TipsController mIns;

	public float minTime = 4;
	public float maxTime = 8;
	// Use this for initialization
	void Awake()
	{
		mIns = this;
	}
	void Start () 
	{
		StartCoroutine(ShowTips());
	}

	IEnumerator ShowTips()
	{
		// Both numbers start at 0, so the loop draws at least once on the first run.
		while(currentNumber == lastNumber)
		{
			yield return 1;
			// The integer overload excludes the upper bound, giving 0 to Count-1.
			currentNumber = Random.Range(0,LoadData.mIns.Tips.Count);
		}

		yield return new WaitForSeconds(Random.Range(minTime,maxTime));
		// Each pass adds a new typewriter component to the label.
		MyTypewriterEffect te = labelTip.gameObject.AddComponent<MyTypewriterEffect>();
		te.charsPerSecond = 10;
		labelTip.text = LoadData.mIns.Tips[currentNumber];
		lastNumber = currentNumber;
	}

	public void ShowOver()
	{
		// Each call starts a separate coroutine.
		StartCoroutine(ShowTips());
	}
}
