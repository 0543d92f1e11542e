// Replacement for the iTween tweening library: MoveTo moves an object's position to a point over some seconds,
// frame by frame, easing out as iTween does by default; a new MoveTo on the object replaces its running move.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
        }
        tween.from = target.transform.position;
        tween.to = position;
        tween.time = time;
        tween.elapsed = 0;
        tween.enabled = true;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float done = elapsed >= time ? 1 : 1 - (float)Math.Pow(2, -10 * elapsed / time);
        transform.position = from + (to - from) * done;
        // Left disabled for reuse; iTween destroys its component when done.
        enabled = done < 1;
    }
}
