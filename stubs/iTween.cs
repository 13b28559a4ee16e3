/*
 * Stand-in for the iTween tween library: a small working replacement. A tween is a component on
 * its target that runs in game time after its delay, eases linearly, ends exactly on its target
 * value and then sends its "oncomplete" message to the target. A new tween of the same kind on an
 * object replaces the one running there when it starts. The camera fade is one full-screen object whose opacity
 * is tweened.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
    public string type;
    public float time, delay;
    public string oncomplete;
    Func<Vector3[]> plan;
    Action<Vector3> apply;
    Vector3[] points;
    float elapsed;
    static GameObject cameraFade;

    public class CameraFade : MonoBehaviour {
        public float opacity;
    }

    public static Hashtable Hash(params object[] args) {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) {
        MoveTo(target, Hash("position", position, "time", time));
    }

    // "x" and "y" replace one coordinate; "path" walks its points in order from where the object is.
    public static void MoveTo(GameObject target, Hashtable args) {
        Transform transform = target.transform;
        Launch(target, "move", args, v => transform.position = v, () => {
            if (args.Contains("path")) return new[] { transform.position }.Concat((Vector3[])args["path"]).ToArray();
            Vector3 to = args.Contains("position") ? (Vector3)args["position"] : transform.position;
            if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
            return new[] { transform.position, to };
        });
    }

    public static void RotateTo(GameObject target, Vector3 angles, float time) {
        Rotate(target, time, from => angles);
    }

    public static void RotateBy(GameObject target, Vector3 turns, float time) {
        Rotate(target, time, from => from + turns * 360);
    }

    static void Rotate(GameObject target, float time, Func<Vector3, Vector3> to) {
        Transform transform = target.transform;
        Launch(target, "rotate", Hash("time", time), v => transform.rotation = Quaternion.Euler(v.x, v.y, v.z),
            () => new[] { transform.rotation.eulerAngles, to(transform.rotation.eulerAngles) });
    }

    public static GameObject CameraFadeAdd() {
        if (!cameraFade) {
            cameraFade = new GameObject("iTween Camera Fade");
            cameraFade.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);
            cameraFade.AddComponent<CameraFade>();
        }
        return cameraFade;
    }

    public static void CameraFadeTo(float amount, float time) {
        CameraFade fade = cameraFade.GetComponent<CameraFade>();
        Launch(cameraFade, "fade", Hash("time", time), v => fade.opacity = v.x,
            () => new[] { new Vector3(fade.opacity, 0, 0), new Vector3(amount, 0, 0) });
    }

    public static void CameraFadeFrom(float amount, float time) {
        cameraFade.GetComponent<CameraFade>().opacity = amount;
        CameraFadeTo(0, time);
    }

    static void Launch(GameObject target, string type, Hashtable args, Action<Vector3> apply, Func<Vector3[]> plan) {
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.apply = apply;
        tween.plan = plan;
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
        tween.oncomplete = args["oncomplete"] as string;
    }

    void Start() {
        foreach (iTween running in GetComponents<iTween>().TakeWhile(t => t != this).Where(t => t.type == type)) {
            running.enabled = false;
            Destroy(running);
        }
    }

    void Update() {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (points == null) points = plan();
        float done = time > 0 ? Mathf.Lerp(0, 1, (elapsed - delay) / time) : 1;
        if (done >= 1) {
            apply(points[points.Length - 1]);
            enabled = false;
            Destroy(this);
            if (oncomplete != null) gameObject.SendMessage(oncomplete);
            return;
        }
        float along = done * (points.Length - 1);
        int segment = (int)along;
        apply(points[segment] + (points[segment + 1] - points[segment]) * (along - segment));
    }
}
