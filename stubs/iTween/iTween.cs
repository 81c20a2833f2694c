// Replacement for the iTween tweening library, holding only what the scripts call: ValueTo adds a
// tween component that moves a float from "from" to "to" over "time" seconds of frames, sends
// "onupdate" with each value through SendMessage, ends on "to" exactly, then removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float from;
    float to;
    float duration;
    string onUpdate;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = (float)args["from"];
        tween.to = (float)args["to"];
        tween.duration = (float)args["time"];
        tween.onUpdate = (string)args["onupdate"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        bool done = elapsed >= duration;
        gameObject.SendMessage(onUpdate, done ? to : from + (to - from) * elapsed / duration);
        if (done)
        {
            Destroy(this);
        }
    }
}
