/*
 * Shows a card gallery filtered by category. Awake gets shared components from the persistent
 * "DontDestory" object and builds the first list. Each Refresh method sets nType and rebuilds the
 * grid: it destroys the old clones, then clones the template once for each card whose ntarget is 0
 * and whose type matches. Clicking a card writes its ID and the view state into the shared
 * ComChainingDate before changing scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TuJian : MonoBehaviour
{
    private ComChainingDate comDate;
    private LocatValue playerValue;
    private LoadData myData;
    private GameObject MainObject;

    private CardData cardData;
    private Int32 nID;
    private short nType;

    private UIGrid gridCard;
    public GameObject ItemCard;
    public Transform itemsGrid;
    public GameObject GridPanel;
    List<GameObject> allCards;
    private GameObject tempCard;

    public void Awake()
    {

        if (itemsGrid != null)
        {
            gridCard = itemsGrid.GetComponent<UIGrid>();
        }

        allCards = new List<GameObject>();


        // Each card's Press component gets this object as its target.
        MainObject = GameObject.Find("tujianMessageMain");

        // If "DontDestory" is not found, player is null and the GetComponent calls throw.
        GameObject player = GameObject.Find("DontDestory");
        playerValue = player.GetComponent<LocatValue>();
        comDate = player.GetComponent<ComChainingDate>();
        myData = player.GetComponent<LoadData>();

        // The gallery opens on category 1.
        nType = 1;
        RefreshAtlas();
    }

    /// <summary>
    /// 刷新不同的图鉴
    /// </summary>
    private void RefreshRen()
    {
        nType = 1;
        RefreshAtlas();
    }

    private void RefreshXian()
    {
        nType = 3;
        RefreshAtlas();
    }
    private void RefreshFo()
    {
        nType = 4;
        RefreshAtlas();
    }
    private void RefreshYao()
    {
        nType = 2;
        RefreshAtlas();
    }

    /// <summary>
    /// 刷新图鉴
    /// </summary>
    private void RefreshAtlas()
    {

        // Old clones are destroyed first, so switching category replaces the list instead of
        // adding to it.
        if (allCards.Count != 0)
        {
            for (int i = 0; i < allCards.Count; i++)
            {
                Destroy(allCards[i].gameObject);
            }

            allCards.Clear();
        }

        foreach (KeyValuePair<int, CardData> de in myData.CardList)
        {
            nID = de.Key;

            cardData = new CardData();
            // The card is fetched again by its key; a failed lookup skips it.
            if (!myData.GetCard(nID, out cardData))
            {
                continue;
            }

            // Only cards with ntarget 0 appear in the gallery.
            if (cardData.ntarget != 0)
            {
                continue;
            }

            // A continue inside a case skips the card for the whole foreach. For example, with
            // nType 3 a card of type 2 is skipped. Any nType outside 1 to 4 falls to default,
            // which lets every card through.
            switch (nType)
            {
                case 1:
                    {
                        if (cardData.nType != 1)
                        {
                            continue;
                        }

                        break;
                    }
                case 2:
                    {
                        //妖
                        if (cardData.nType != 2)
                        {
                            continue;
                        }

                        break;
                    }
                case 3:
                    {
                        if (cardData.nType != 3)
                        {
                            continue;
                        }

                        break;
                    }
                case 4:
                    {
                        //佛
                        if (cardData.nType != 4)
                        {
                            continue;
                        }

                        break;
                    }
                default:
                    break;
            }


            //克隆卡牌
            tempCard = Instantiate(ItemCard, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            //赋值图片
            tempCard.transform.FindChild("card").GetComponent<UITexture>().mainTexture =
            Resources.Load(ClientGlobe.RP_FACE + cardData.strIcon) as Texture2D;

            
            //注册点击
            tempCard.GetComponent<Press>().target = this.MainObject;
            //设置卡牌名
            tempCard.name = nID.ToString();

            //添加到列表
            tempCard.SetActive(true);
            tempCard.transform.parent = itemsGrid;
            // After reparenting, the scale is reset to 1 so every clone has the same size in the
            // grid.
            tempCard.transform.localScale = new Vector3(1, 1, 1);
            allCards.Add(tempCard);
        }

        //刷新
        gridCard.repositionNow = true;

        // The panel's spring is pointed at y 9 so the list scrolls back to a fixed position after
        // each rebuild.
        SpringPanel graddown = GridPanel.GetComponent<SpringPanel>();

        graddown.enabled = true;

        graddown.target.y = 9f;

        StartCoroutine(waitreset());
    }

    IEnumerator waitreset()
    {
        // Waits one frame so the clones passed to Destroy are gone before the grid repositions
        // again.
        yield return 0;
        gridCard.repositionNow = true;
    }

    private void OnBackControlClick()
    {
        ManagerController.my.Go(scentype.xitongshezhi, "xitongshezhi", 0);
    }

    private void OnCardClick(GameObject go)
    {
        // The next scene reads these values, so they must be set before Go.
        comDate.gIsLookProperty = 1;
        comDate.gCurHdeployState = (int)HdeployStateEnum.TuJian;
        comDate.gHdeployReturnState = (int)HdeployReturnStateEnum.TuJian;

        // The card ID is read back from the clone's name, which was set to nID during the rebuild.
        // A name that is not a number makes Parse throw.
        comDate.nCardID = Int32.Parse(go.name);
        ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);

    }
}
