// Stands in for the NGUI kit's tweens (UITweener, TweenScale, TweenPosition, TweenRotation,
// TweenAlpha, TweenTransform): while enabled a tween plays from `from` to `to` over duration
// seconds of game time, after delay seconds, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public float duration = 1f;
    public float delay;
    // When set, the tween calls this method on the receiver's scripts as it finishes.
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool begun;
    float startTime;
    float factor;

    void Update() {
        if (!begun) {
            begun = true;
            startTime = Time.time + delay;
        }
        if (Time.time < startTime) return;
        factor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (factor < 1f) {
            Sample(factor);
            return;
        }
        factor = 1f;
        Sample(1f);
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
    }

    // Rewinds to `from`: the next enabled Update plays the tween again from its start.
    public void ResetToBeginning() {
        begun = false;
        factor = 0f;
        Sample(0f);
    }

    // Sets the tweened value at a factor from 0 (`from`) to 1 (`to`).
    protected abstract void Sample(float f);
}

public class TweenScale : UITweener {
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f) {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

public class TweenPosition : UITweener {
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f) {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

// from and to are Euler angles in degrees.
public class TweenRotation : UITweener {
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f) {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
    }
}

// Fades the widget on the object, or else the first one below it.
public class TweenAlpha : UITweener {
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float f) {
        UIWidget w = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
        if (w != null) w.alpha = Mathf.Lerp(from, to, f);
    }
}

// Moves the object from one transform's place, rotation and scale to another's; without `from`
// it starts where the object was when first sampled.
public class TweenTransform : UITweener {
    public Transform from;
    public Transform to;

    bool captured;
    Vector3 startPosition;
    Quaternion startRotation;
    Vector3 startScale;

    protected override void Sample(float f) {
        if (to == null) return;
        if (!captured) {
            captured = true;
            startPosition = transform.position;
            startRotation = transform.rotation;
            startScale = transform.localScale;
        }
        Vector3 p = from != null ? from.position : startPosition;
        Quaternion r = from != null ? from.rotation : startRotation;
        Vector3 s = from != null ? from.localScale : startScale;
        transform.position = Vector3.Lerp(p, to.position, f);
        transform.rotation = Quaternion.Slerp(r, to.rotation, f);
        transform.localScale = Vector3.Lerp(s, to.localScale, f);
    }
}
