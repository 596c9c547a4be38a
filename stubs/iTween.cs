// Stand-in for the iTween tweening library, which can't be had here: MoveTo on the local x
// position with linear easing and an oncomplete message, as LevelSelectionScript uses it.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    float fromX, toX, duration, elapsed;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves the target's local x to "x" over "time" seconds of scaled time.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.fromX = target.transform.localPosition.x;
        tween.toX = (float)args["x"];
        tween.duration = (float)args["time"];
        tween.oncomplete = (string)args["oncomplete"];
        tween.oncompletetarget = (GameObject)args["oncompletetarget"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        var p = transform.localPosition;
        transform.localPosition = new Vector3(fromX + (toX - fromX) * t, p.y, p.z);
        if (t < 1) return;
        enabled = false;
        oncompletetarget.SendMessage(oncomplete);
    }
}
