/*
 * Scrolls a chat tip label left by 12 units every frame until it passes x = -3500. While
 * CommonData.mIns.IsForThrStr is set, each pass past that edge loads the next message, puts the
 * label back at x = 800 and restarts the scroll. CountNum cycles through 0, 1 and 2, and each full
 * cycle decrements NumThrTimes; when that count reaches zero the flag is cleared. The movement is
 * per frame, so the scroll speed follows the frame rate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ChatTipsController : MonoBehaviour
{
		public UILabel labelChatTip;
		public static ChatTipsController mIns;
		/// <summary>
		/// Starts at 0 and selects which of the last three messages comes next.
		/// </summary>
		private int CountNum = new int ();
		/// <summary>
		/// Starts at 0, so the very first scroll begins from x = 0 rather than 800.
		/// </summary>
		private int PositionNum = new int();
		private bool IsShowStr;
		
		private void Awake ()
		{
				mIns = this;
		}
		
		private void Start ()
		{
		
		}
		
		private IEnumerator ShowTips ()
		{
				yield return 0.1;
		}

		private void Update ()
		{
				PositionNum -= 12;
				// The position is written from PositionNum instead of being added to the current
				// x, so this counter alone drives the scroll.
				if (labelChatTip.gameObject.transform.localPosition.x >= -3500) {
						labelChatTip.gameObject.transform.localPosition = new Vector3 (PositionNum, labelChatTip.gameObject.transform.localPosition.y, 0);
				} else {
						if (CommonData.mIns.IsForThrStr) {
								if (CommonData.mIns.ChatStrList.Count >= 3) {
										// With three or more messages the index is
										// Count-3+CountNum; for example, with five messages it
										// shows items 2, 3 and 4 in turn.
										labelChatTip.text = CommonData.mIns.ChatStrList [CommonData.mIns.ChatStrList.Count - (3 - CountNum)];
										labelChatTip.gameObject.transform.localPosition = new Vector3 (800, labelChatTip.gameObject.transform.localPosition.y, 0);
								}
								// With two messages only item [1] is shown, with one message only
								// that one is shown, and with none the label is blanked.
								if (CommonData.mIns.ChatStrList.Count == 2) {
										labelChatTip.text = CommonData.mIns.ChatStrList [1];
										labelChatTip.gameObject.transform.localPosition = new Vector3 (800, labelChatTip.gameObject.transform.localPosition.y, 0);
								}
								if (CommonData.mIns.ChatStrList.Count == 1) {
										labelChatTip.text = CommonData.mIns.ChatStrList [0];
										labelChatTip.gameObject.transform.localPosition = new Vector3 (800, labelChatTip.gameObject.transform.localPosition.y, 0);
								}
								if (CommonData.mIns.ChatStrList.Count == 0) {
										labelChatTip.text = string.Empty;
										labelChatTip.gameObject.transform.localPosition = new Vector3 (800, labelChatTip.gameObject.transform.localPosition.y, 0);
								}
								// Resynchronises the counter with the new start so the following
								// frames scroll from 800.
								PositionNum = (int)labelChatTip.gameObject.transform.localPosition.x;
								CountNum ++;
								if (CountNum == 3) {
										CountNum = 0;
										CommonData.mIns.NumThrTimes --;
								}
								if (CommonData.mIns.NumThrTimes == 0 && CommonData.mIns.IsForThrStr) {
										CommonData.mIns.IsForThrStr = false;
								}
						}
				}
		}
}
