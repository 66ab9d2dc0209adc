/*
 * Sends card-equipment and skill-awakening requests using the same JSON plus "\r" format as
 * MsgSendFriend. It reads its arguments from the shared ComChainingDate and LocatValue instead of
 * properties set by the caller. Both awakening messages work out a "SkillId". If the slot's
 * SkillAwakeUpList entry is 0, the template card's TalentSkill for that slot is used; otherwise
 * the nWakeUpID of the skill in that entry is used.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
public class MsgSendHdeploy : MonoBehaviour
{
    public Socket mySock;
    string sendMsg;
    byte[] buffer;
    CommonData common;
    ComChainingDate ComCD;
    LoadData loadData;
    LocatValue playerValue;
    GameObject msgManager;

    void Awake()
    {
        msgManager = GameObject.Find("DontDestory");
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        common = msgManager.GetComponent<CommonData>();
        loadData = msgManager.GetComponent<LoadData>();
        ComCD = msgManager.GetComponent<ComChainingDate>();
        playerValue = msgManager.GetComponent<LocatValue>();
    }

    void Start()
    {

    }
    void Update()
    {
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
    }

    public void MsgSendToSever(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        sendMsg = null;
        switch (msgEnum)
        {
            // This enum is accepted but leaves sendMsg null, so nothing is sent.
            case MessageAll.Friend_XiNaJingQi_C2S:
                break;
             
            case MessageAll.Card_UnsnatchEquip_C2S:
                Hashtable tableUnsnatchequipment = new Hashtable();
                tableUnsnatchequipment["Type"] = (int)MsgTypeEnum.MSG_LOGIC_CARD_TAKEOFF_EQUIPMENT;
                // gCurrBagClickCardSeverId and gCardUnsnatchEquipSeverId must already hold the
                // card and equipment to send.
                tableUnsnatchequipment["CardID"] = ComCD.gCurrBagClickCardSeverId;
                tableUnsnatchequipment["EquipID"] = ComCD.gCardUnsnatchEquipSeverId;
                sendMsg = Manager.WebServer.Json(tableUnsnatchequipment) + "\r";
                Debug.Log(sendMsg);
                break;
            case MessageAll.Skill_NeedCardToLevelUp_C2S:
                Hashtable tableQualifyawake = new Hashtable();
                tableQualifyawake["Type"] = (int)MsgTypeEnum.MSG_LOGIC_SKILL_AWAKE;
                tableQualifyawake["CardSvrId"] = ComCD.gCurrBagClickCardSeverId;
                tableQualifyawake["SkillIndex"] = ComCD.gCurClickSkillIndexOfCard;
                int selectCardId = ComCD.gCurrBagClickCardId;
                // The awakening list is indexed by card server id and then by slot, so
                // gCurClickSkillIndexOfCard must hold a real slot. Hdeploy2 sets it to -1 on
                // entry.
                int skillid = playerValue.SkillAwakeUpList[ComCD.gCurrBagClickCardSeverId][ComCD.gCurClickSkillIndexOfCard];
                // For example, an entry of 0 sends TalentSkill[slot] from the template card. An
                // entry of 101 sends the nWakeUpID of skill 101.
                if (skillid == 0)
                {
                    CardData clientTemplateCard = new CardData();
                    // If the template card is not found, skillid stays 0 and 0 is sent.
                    if (loadData.GetCard(selectCardId, out clientTemplateCard))
                    {
                        skillid = clientTemplateCard.TalentSkill[ComCD.gCurClickSkillIndexOfCard];
                    }
                }
                else
                {
                    SkillData skillValue = new SkillData();
                    loadData.GetSkillByID(skillid, out skillValue);
                    skillid = skillValue.nWakeUpID;
                }
               
                tableQualifyawake["SkillId"] = skillid;
                sendMsg = Manager.WebServer.Json(tableQualifyawake) + "\r";
                Debug.Log(sendMsg);
                break;
            case MessageAll.Skill_EatCard_C2S:
                Hashtable tableEatAwake = new Hashtable();
                tableEatAwake["Type"] = (int)MsgTypeEnum.MSG_LOGIC_CARD_EAT_CARD;
                // Eating a card uses nCrBCardSeverId rather than the bag selection. Only a server
                // id is known here, so the template is reached through GetCardBySeverID and then
                // GetCard.
                tableEatAwake["CardSvrId"] = ComCD.nCrBCardSeverId;
                tableEatAwake["nCsmCardSvrId"] = ComCD.gCurEatSkillOfCardServerId;
                tableEatAwake["SkillIndex"] = ComCD.gCurClickSkillIndexOfCard;
                // skillid was declared in the previous case section. A switch block shares one
                // scope, so it is assigned here without a new declaration.
                skillid = playerValue.SkillAwakeUpList[ComCD.nCrBCardSeverId][ComCD.gCurClickSkillIndexOfCard];
                if (skillid == 0)
                {
                    CardData clientTemplateCard = new CardData();
                    CardValue cardValue = new CardValue();
                    if (playerValue.GetCardBySeverID(ComCD.nCrBCardSeverId, ref cardValue) && loadData.GetCard(cardValue.id, out clientTemplateCard))
                    {
                        skillid = clientTemplateCard.TalentSkill[ComCD.gCurClickSkillIndexOfCard];
                    }
                }
                else
                {
                    SkillData skillValue = new SkillData();
                    loadData.GetSkillByID(skillid, out skillValue);
                    skillid = skillValue.nWakeUpID;
                }

                tableEatAwake["SkillId"] = skillid;
                sendMsg = Manager.WebServer.Json(tableEatAwake) + "\r";
                Debug.Log(sendMsg);
                break;
        }
        if (sendMsg == null)
        {
            return;
        }
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
}
