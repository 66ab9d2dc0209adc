using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


/// <summary>
/// Locks or unlocks buttons from buttons.txt, matching on GameObject name, by player level and
/// achievement.
/// </summary>
public class ButtonOpenController : MonoBehaviour {



    public List<LockButton> lockButtons = new List<LockButton>();

    public List<OpenButton> buttonList = new List<OpenButton>();

    public void Start()
    {
        Manager.WebServer.LoadResourcesJson<JsonReader>("buttons.txt", false, data =>
        {

            var json = data.Deserialize() as Dictionary<string, object>;

            // Needs a "button" array whose entries have ID, Name, Descript, UnlockLevel and
            // UnlockAchievement. int.Parse throws on a non-numeric value.
            var buttons = json["button"] as Dictionary<string, object>[];

            for (int i = 0; i < buttons.Length; i++)
            {

                var ttt = new LockButton();

                ttt.ID = int.Parse(buttons[i]["ID"].ToString());
                ttt.Name = buttons[i]["Name"].ToString();
                ttt.Descript = buttons[i]["Descript"].ToString();
                ttt.UnlockLevel = int.Parse(buttons[i]["UnlockLevel"].ToString());
                ttt.UnlockAchievement = int.Parse(buttons[i]["UnlockAchievement"].ToString());


                lockButtons.Add(ttt);
                
                


                var pp = buttonList.Find(b => b.gameObject.name == ttt.Name);
                if (null != pp)
                {
                    pp.lockButton = ttt;
                }

                
                // Runs after each row, so buttons update as rows load; all of them are checked
                // again every time.
                CheckLock();

            }



        });
    }

    public void CheckLock()
    {
        foreach (var but in buttonList)
        {
            var openButton = but;
            var NEW = lockButtons.Find(jia => jia.Name == but.gameObject.name);
            if (null != NEW)
            {

                // Above the unlock level, a required achievement must also be finished, unless the
                // id is 0.
                if (LocatValue.instance.level > NEW.UnlockLevel)
                {
                    if((NEW.UnlockAchievement != 0 && CheckAchievement(NEW.UnlockAchievement)) || NEW.UnlockAchievement == 0)
                    {
                        openButton.Open();
                        continue;
                    }
                }

                // Reaching the unlock level opens the button only once any required achievement is
                // finished.
                if(LocatValue.instance.level >= NEW.UnlockLevel && (NEW.UnlockAchievement == 0 || CheckAchievement(NEW.UnlockAchievement)))
                {
                    openButton.Open();
                }
                else
                {
                    openButton.Lock();
                }
            }
        }
    }

    /// <summary>
    /// An unknown achievement id is logged as an error and counts as not finished.
    /// </summary>
    public static bool CheckAchievement(int ID)
    {
        var Find = new AchievementValue();
        if (LocatValue.instance.myAchievement.TryGetValue(ID, out Find))
        {
            if(Find.finished)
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
