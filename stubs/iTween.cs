// Stand-in for the iTween tweening library: MoveBy and FadeTo as ScoreBubble calls them. It moves
// the object by the amount and fades the alpha of its TextMesh or SpriteRenderer, linearly, over
// "time" after "delay", then sends "oncomplete" to "oncompletetarget".
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a component that moves or fades its object frame by frame, then removes itself
/// and sends the completion message.
/// </summary>
public class iTween : MonoBehaviour
{
    Hashtable args;
    bool fade;
    float elapsed;
    Vector3 moved;
    float startAlpha = -1;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveBy(GameObject target, Hashtable args) { Begin(target, args, false); }
    public static void FadeTo(GameObject target, Hashtable args) { Begin(target, args, true); }

    static void Begin(GameObject target, Hashtable args, bool fade)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.fade = fade;
    }

    float Number(string key)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float time = Number("time");
        // Progress is linear, and a missing "time" ends at once; real iTween eases with
        // easeOutExpo and defaults to one second.
        float t = Mathf.Clamp01(time > 0 ? (elapsed - Number("delay")) / time : 1);
        if (elapsed < Number("delay"))
            return;
        if (fade)
            Fade(t);
        else
        {
            Vector3 target = new Vector3(Number("x"), Number("y"), Number("z")) * t;
            transform.position = transform.position + (target - moved);
            moved = target;
        }
        if (t < 1)
            return;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            receiver.SendMessage((string)args["oncomplete"]);
        }
    }

    void Fade(float t)
    {
        TextMesh mesh = GetComponent<TextMesh>();
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Color color = mesh != null ? mesh.color : sprite != null ? sprite.color : Color.white;
        if (startAlpha < 0)
            startAlpha = color.a;
        color.a = startAlpha + (Number("a") - startAlpha) * t;
        if (mesh != null)
            mesh.color = color;
        else if (sprite != null)
            sprite.color = color;
    }
}
