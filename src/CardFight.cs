/*
 * Adds battle feedback to a card. SetRestraint places a blue or red restraint arrow, writes a
 * percentage label and fades it in over 1.5 s, with FinishAlpha registered as the finish callback.
 * FinishAlpha starts a one-second fade back to zero and sets the tween's delay to 3. SetPartical
 * attaches an effect chosen by number.
 */
using UnityEngine;

public class CardFight : MonoBehaviour {

    public Transform transformRestraint;
    public UILabel labelAdd;
    public TweenAlpha tween; 

    public void SetRestraint(bool isRestraint, int point)
    {
        if (transformRestraint && point != 0)
        {
            // isRestraint true picks the blue arrow prefab and false the red one; a point of 0
            // skips both the arrow and the label.
            string pngName = isRestraint ? "kzjiantou_lan" : "kzjiantou_hong";
            GameObject go = Instantiate(Resources.Load("qitatexiao/fazhenbuff/" + pngName)) as GameObject;
            go.transform.parent = transformRestraint;
            go.transform.localPosition = new Vector3(0, 0, -150);
            go.transform.localEulerAngles = new Vector3(0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
        }

        if(point != 0)
        {
            // Only -2 and -1 produce text (-10% and -5%). Any other non-zero point clears the
            // label but still runs the fade.
            switch (point)
            {
                case -2:
                    labelAdd.text = "-10%";
                    break;
                case -1:
                    labelAdd.text = "-5%";
                    break;
                default:
                    labelAdd.text = string.Empty;
                    break;

            }
            TweenAlpha.Begin(labelAdd.gameObject, 1.5f, 1);
            // The tween is fetched back after Begin so the finish callback can be registered on
            // it.
            tween = labelAdd.gameObject.GetComponent<TweenAlpha>();
            tween.eventReceiver = this.gameObject;
            tween.callWhenFinished = "FinishAlpha";
        }
    }

    public void SetPartical(int zx)
    {
        // zx is appended to the prefab path, so each value used needs a matching ZX prefab under
        // Resources.
        GameObject txbfEfhc = Instantiate(Resources.Load("qitatexiao/fazhenbuff/ZX" + zx )) as GameObject;
        txbfEfhc.transform.parent = gameObject.transform;
        txbfEfhc.transform.localPosition = new Vector3(7.421751f, -28.53655f, -10);
        txbfEfhc.transform.localScale = new Vector3(1, 1,1);
    }
    void FinishAlpha()
    {
        TweenAlpha.Begin(labelAdd.gameObject, 1.0f, 0);
        tween.delay = 3;
    }
}
