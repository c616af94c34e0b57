// Replacement of the iTween plug-in (own code, written from its callers): MoveTo moves an object to a
// position over a time, frame by frame, linearly. See README.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Vector3 from, to;
    float time, elapsed;
    bool local;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.from = tween.local ? target.transform.localPosition : target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.time = args.ContainsKey("time") ? (float)args["time"] : 1f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time <= 0 || elapsed >= time ? 1 : elapsed / time;
        Vector3 p = from + (to - from) * t;
        if (local) transform.localPosition = p; else transform.position = p;
        if (t >= 1) Destroy(this);
    }
}
