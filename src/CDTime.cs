/*
 * Shows a countdown on a UILabel for one of several cooldowns kept in CommonData.mIns, picked by
 * Index. wiatShow copies the matching seconds value into CD once. If that value is already zero or
 * less, it shows a ready message. Otherwise it starts WaitCD, which lowers CD once a second and
 * rewrites the label until it reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CDTime : MonoBehaviour
{
		
		/// <summary>
		/// 1, 3 and 4 pick card-draw cooldowns, 5 the PVP time and 6 the LianHun time; any other
		/// value leaves CD as it was set in the inspector.
		/// </summary>
		public int Index;
		public UILabel Label;
		public int  CD;
		private bool isflag = false;
		
		// Use this for initialization
		void Start ()
		{
				Label = gameObject.GetComponent<UILabel> ();
				
		}
	
		public void wiatShow ()
		{
				
				StartShow ();
		}
		
		private void StartShow ()
		{
				
				// wiatShow can run before Start has fetched the label, so it is looked up again
				// here.
				if (Label == null) {
						Label = gameObject.GetComponent<UILabel> ();
				}
				
				Label.text = string.Empty;
				
				if (Index == 1) {
						CD = CommonData.mIns.CardCDNor;	
				} else if (Index == 3) {
						CD = CommonData.mIns.CardCDThree;	
				} else if (Index == 4) {
						CD = CommonData.mIns.CardCDFour;
				} else if (Index == 5) {
						CD = CommonData.mIns.PVPTime;
				} else if (Index == 6) {
						CD = CommonData.mIns.LianHunTime;
				}
				
				if (CD <= 0 && Index != 5 && Index != 6) {
						Label.text = "[00FFFF]可免费抽取[-]";
						return;
				} else if (CD <= 0 && Index == 5) {
						Label.text = "[00FFFF]冷却时间[-]" + 0 + ":" + 0 + ":" + 0;
						return;
				} else if (CD <= 0 && Index == 6) {
						Label.text = "[00FFFF]可免费免费炼魂[-]" + 0 + ":" + 0 + ":" + 0;
						return;
				}
				
				
				
				if (Label.gameObject.activeSelf) {
						StartCoroutine (WaitCD ());
				}
				
							
		}
	
	
		IEnumerator WaitCD ()	
		{
				yield return new WaitForSeconds (1f);
				CD--;
				if (Label != null && Index != 5) {
						
						// Values are not zero-padded: CD = 3725 gives 3725/3600 = 1, 3725%3600/60
						// = 2 and 3725%60 = 5, shown as 1:2:5.
						Label.text = "[00FFFF]免费抽取剩余时间:[-]" + CD / 3600 + ":" + CD % 3600 / 60 + ":" + CD % 3600 % 60;
						
				} else if (Label != null && Index == 5) {
						Label.text = "[00FFFF]免费战斗剩余时间:[-]" + CD / 3600 + ":" + CD % 3600 / 60 + ":" + CD % 3600 % 60;
						
				}
		
				
				// For Index 6 the text written just above is overwritten here in the same tick.
				if (Label != null && Index == 6) {
						Label.text = "[00FFFF]免费炼魂剩余时间:[-]" + CD / 3600 + ":" + CD % 3600 / 60 + ":" + CD % 3600 % 60;
				}
				
				// Each tick starts a fresh WaitCD instead of looping, so the chain ends only when
				// CD reaches zero or less.
				if (Index != 6) {
						if (CD <= 0 && Index != 5) {
								Label.text = "[00FFFF]可免费抽取[-]";
						} else if (CD <= 0 && Index == 5) {
								Label.text = "[00FFFF]冷却时间[-]" + 0 + ":" + 0 + ":" + 0;
						} else {
								StartCoroutine (WaitCD ());
						}
				} else {
						if (CD <= 0 && Index == 6) {
								Label.text = "[00FFFF]免费炼魂剩余时间[-]" + 0 + ":" + 0 + ":" + 0;
						} else {
								StartCoroutine (WaitCD ());
						}
				}
		}
}
