/*
 * Loads "buttons.txt" as JSON through Manager.WebServer and turns each entry of its "button" array
 * into a LockButton row. Each row is linked to the OpenButton whose GameObject name equals the
 * row's Name. A button opens when the player's level reaches the row's UnlockLevel and its
 * achievement requirement, if any, is finished; otherwise it is locked. CheckLock is public and
 * only affects buttons that already have a loaded row.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public class ButtonOpenController : MonoBehaviour {



    public List<LockButton> lockButtons = new List<LockButton>();

    public List<OpenButton> buttonList = new List<OpenButton>();

    public void Start()
    {
        Manager.WebServer.LoadResourcesJson<JsonReader>("buttons.txt", false, data =>
        {

            var json = data.Deserialize() as Dictionary<string, object>;

            // Expects "button" to deserialize as an array of dictionaries. The numeric fields go
            // through int.Parse, which throws on text that is not a number.
            var buttons = json["button"] as Dictionary<string, object>[];

            for (int i = 0; i < buttons.Length; i++)
            {

                var row = new LockButton();

                row.ID = int.Parse(buttons[i]["ID"].ToString());
                row.Name = buttons[i]["Name"].ToString();
                row.Descript = buttons[i]["Descript"].ToString();
                row.UnlockLevel = int.Parse(buttons[i]["UnlockLevel"].ToString());
                row.UnlockAchievement = int.Parse(buttons[i]["UnlockAchievement"].ToString());


                lockButtons.Add(row);
                
                


                // Matching is by GameObject name; a row with no matching button is still kept in
                // lockButtons.
                var button = buttonList.Find(b => b.gameObject.name == row.Name);
                if (null != button)
                {
                    button.lockButton = row;
                }

                
                // Runs inside the loop, so all buttons with rows loaded so far are re-evaluated
                // after each row is added.
                CheckLock();

            }



        });
    }

    public void CheckLock()
    {
        foreach (var but in buttonList)
        {
            var lockButton = lockButtons.Find(b => b.Name == but.gameObject.name);
            if (null != lockButton)
            {
                // Reaching the unlock level opens the button only once any required achievement is
                // finished.
                if(LocatValue.instance.level >= lockButton.UnlockLevel && (lockButton.UnlockAchievement == 0 || CheckAchievement(lockButton.UnlockAchievement)))
                {
                    but.Open();
                }
                else
                {
                    but.Lock();
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the player's achievement record has this id and it is marked
    /// finished. An unknown id logs an error and counts as not finished.
    /// </summary>
    public static bool CheckAchievement(int ID)
    {
        var achievement = new AchievementValue();
        if (LocatValue.instance.myAchievement.TryGetValue(ID, out achievement))
        {
            if(achievement.finished)
            {
                print("成就已完成+" + ID);
                return true;
            }
            return false;
        }
        else
        {
            Debug.LogError("找不到成就ID=" + ID);
        }


        return false;
    }
    void Update()
    {
    }
}
