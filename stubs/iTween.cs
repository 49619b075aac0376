// Stand-in for the iTween animation library: only PutOnPath, which places an object along a path of
// points (straight segments, by length).
using UnityEngine;

public static class iTween
{
    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        float left = 0;
        for (int i = 1; i < path.Length; i++) left += Vector3.Distance(path[i - 1].position, path[i].position);
        left *= percent;
        Vector3 p = path[0].position;
        for (int i = 1; i < path.Length && left > 0; i++)
        {
            Vector3 a = path[i - 1].position, b = path[i].position;
            float seg = Vector3.Distance(a, b);
            p = Vector3.Lerp(a, b, left / seg);
            left -= seg;
        }
        target.transform.position = p;
    }
}
