// Replacement for the iTween path-tween plug-in, not the plug-in: MoveTo moves an object from where
// it is through a path's nodes, reaching the last node after the given game time, one step each
// frame. iTweenPath keeps named paths.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    private Vector3[] points;
    private float duration, elapsed;

    /// <summary>Key/value pairs, in turn.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>"path" (Vector3[]) and "time" (seconds); a new move replaces the object's last one.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        List<Vector3> points = new List<Vector3> { target.transform.position };
        points.AddRange((Vector3[])args["path"]);
        tween.points = points.ToArray();
        tween.duration = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
    }

    private void Update()
    {
        if (points == null)
            return;
        elapsed += Time.deltaTime;
        float length = 0;
        for (int i = 1; i < points.Length; i++)
            length += Vector3.Distance(points[i - 1], points[i]);
        float left = length * Math.Min(1, elapsed / duration);
        Vector3 at = points[points.Length - 1];
        for (int i = 1; i < points.Length; i++)
        {
            float step = Vector3.Distance(points[i - 1], points[i]);
            if (left <= step && step > 0)
            {
                at = Vector3.MoveTowards(points[i - 1], points[i], left);
                break;
            }
            left -= step;
        }
        transform.position = at;
        if (elapsed >= duration)
            points = null;
    }
}

public class iTweenPath : MonoBehaviour
{
    private static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = string.Empty;
    public List<Vector3> nodes = new List<Vector3>();

    private void OnEnable()
    {
        paths[pathName] = this;
    }

    /// <summary>The named path's nodes as a new array, null if none.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        return paths.TryGetValue(requestedName, out iTweenPath path) && path != null ? path.nodes.ToArray() : null;
    }
}
