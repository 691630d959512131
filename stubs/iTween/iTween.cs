// Replacement for the iTween animation asset: MoveTo moves an object's position to a target over a time, linearly.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;

    // Builds the argument table from name, value pairs.
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    // Reads "position" (Vector3) and "time" (seconds); "easetype" can only be linear here.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        MoveTo(target, (Vector3)args["position"], time);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        // A new move on the same object replaces the one running.
        iTween running = target.GetComponent<iTween>();
        if (running != null)
            Destroy(running);
        if (time <= 0f)
        {
            target.transform.position = position;
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = elapsed >= duration ? 1f : elapsed / duration;
        transform.position = Vector3.Lerp(from, to, t);
        if (t >= 1f)
            Destroy(this);
    }
}
