/*
 * Lets the player rearrange cards in the pre-battle formation by tapping. A first press on a card
 * selects it and marks it with an effect. A second press on another card swaps the two, or a press
 * on an empty Sort slot moves the card there. Each move is reported to
 * BattleControl.ChangeFormation and keeps CommonData's team leader on the same card. Slots are
 * identified by parsing their parent objects' names as integers, and a Notouch blocker is shown
 * while the 0.5 s tweens run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Timers;

public class Sort : MonoBehaviour
{


			/// <summary>
			/// Static handle to the most recently awakened instance.
			/// </summary>
			public static Sort my;
			public GameObject SelEffect;
			public Transform card;
			private GameObject origin;
			private BattleControl control;
			private CommonData common;
			public bool bSel;
			public GameObject selobj;
			public GameObject Notouch;
			/// <summary>
			/// Setting this makes the next Update clear the current selection through DestroyShan.
			/// </summary>
			public bool DeletShan = false;
	
			void Awake ()
			{
					my = this;
					GameObject controlObj = GameObject.Find ("battlebeforeMessageMain");
						// Assumes battlebeforeMessageMain exists; if it does not, Find returns
						// null and this line throws.
						control = controlObj.GetComponent<BattleControl> ();
				
					
					GameObject CommonObj = GameObject.Find ("DontDestory");
					if (CommonObj != null) {
							common = CommonObj.GetComponent<CommonData> ();
					}
				
					if (Notouch != null) {
							Notouch.SetActive (false);
					}
			}

			void Start ()
			{
					card = null;
			}
	
			void Update ()
			{
				if (DeletShan) {
						DeletShan = false;
						DestroyShan ();
				}

			}
	
			void PositionClick (GameObject ClickSet)//点击
			{
			}
	
			IEnumerator IsNotouch (bool btouch)
			{
					yield return new WaitForSeconds (0.5f);
					// The wait matches the 0.5 s tweens, so input stays blocked until the cards
					// arrive.
					Notouch.SetActive (btouch);
			}

			void PositonPress (GameObject pressSet)//点击
			{
					if (bSel) {
							if (pressSet.transform.tag == "Card") {
									{
										Notouch.SetActive (true);
										StartCoroutine (IsNotouch (false));
									}
									// Slot parents must be named with integers; int.Parse throws
									// otherwise.
									int index = int.Parse (card.parent.name);
									int nextIndex = int.Parse (pressSet.transform.parent.name);


									if (index == nextIndex) {
											
											// Pressing the selected card again does nothing and
											// leaves it selected.
											return;
									}
							 
									control.ChangeFormation (nextIndex, index);

									// Whichever of the two slots held the leader, the leader index
									// follows that card; common must have been found in Awake.
									if (index == common.GetTeamLeader ()) {
											common.SetTeamLeader (nextIndex);

									} else if (nextIndex == common.GetTeamLeader ()) {
											common.SetTeamLeader (index);

							
									}
					
									// The old slot is captured before the card is reparented so
									// the pressed card can be sent back into it.
									origin = card.parent.gameObject;
									Debug.Log (card.name);		
									
									card.parent = pressSet.transform.parent.transform;		
									
									Vector3 pos = pressSet.transform.parent.transform.position;
									
									// Only x and y come from the slot; each card keeps its own z.
									pos.z = card.position.z;

									iTween.MoveTo (card.gameObject, pos, 0.5f);





									pressSet.transform.parent = origin.transform;
								
									pos = origin.transform.position;
									pos.z = pressSet.transform.position.z;

									iTween.MoveTo (pressSet.transform.gameObject, pos, 0.5f);
									
									card = null;
									bSel = false;
									if (selobj != null) {
											Destroy (selobj);
									}
							} else if (pressSet.transform.tag == "Sort") {
									{											
											Notouch.SetActive (true);
											StartCoroutine (IsNotouch (false));
									}
									int index = int.Parse (card.parent.name);
									int nextIndex = int.Parse (pressSet.transform.parent.name);
						
									// Moving into an empty slot only needs the leader check for
									// the moved card.
									control.ChangeFormation (nextIndex, index);
							
									if (index == common.GetTeamLeader ()) {
											common.SetTeamLeader (nextIndex);
                                       
									}
									
									card.parent = pressSet.transform.parent.transform;
									
									Vector3 pos = pressSet.transform.parent.transform.position;
							
									pos.z = card.position.z;

									iTween.MoveTo (card.gameObject, pos, 0.5f);
									
									
									
									bSel = false;
									if (selobj != null) {
											Destroy (selobj);
									}
							}
							if (selobj != null) {
									Destroy (selobj);
							}
					} else {
							if (pressSet.transform.tag == "Card") {
									
									if (SelEffect != null) {
											// The effect is placed 10 units less in z than the
											// pressed card.
											selobj = Instantiate (SelEffect, new Vector3 (pressSet.transform.position.x, pressSet.transform.position.y, pressSet.transform.position.z - 10), Quaternion.identity)as GameObject;
											GameObject battleobj = GameObject.Find ("battlebeforeMessageMain");
											selobj.transform.parent = battleobj.transform.parent;
									}
									card = pressSet.transform;
									bSel = true;
							}
					}
			}
	
			public void DestroyShan ()
			{
					if (selobj != null) {
							bSel = false;
							Destroy (selobj);
					}
			}



}
