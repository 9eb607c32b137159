// Stands in for the NGUI kit's layout pieces (UIRoot, UIAnchor, UIGrid, UIScrollView,
// UIDragScrollView, SpringPanel): they hold what the scripts set; the grid lays out its children
// and the spring panel moves its object.
using System;
using UnityEngine;

// The root of a UI: the range of virtual screen heights that it scales between.
public class UIRoot : MonoBehaviour {
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}

// Keeps an object at a place on the screen; the offset is in parts of the screen size.
public class UIAnchor : MonoBehaviour {
    public Vector2 relativeOffset;
}

// Lays out its active children in rows of cells, in the order of the hierarchy; with maxPerLine
// above 0 a row holds that many cells and the next ones go below it.
public class UIGrid : MonoBehaviour {
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    // Set to have the grid lay its children out on its next Update.
    public bool repositionNow;

    void Start() {
        Reposition();
    }

    void Update() {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public void Reposition() {
        int x = 0, y = 0;
        foreach (Transform t in transform) {
            if (!t.gameObject.activeSelf) continue;
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0) {
                x = 0;
                ++y;
            }
        }
    }
}

// A panel whose content is dragged; nothing scrolls here.
public class UIScrollView : MonoBehaviour {
}

// Hands a drag on its object on to a scroll view.
public class UIDragScrollView : MonoBehaviour {
    public UIScrollView scrollView;
}

// Moves its object's localPosition towards target while enabled, a little less each frame the
// nearer it is, and disables itself once there.
public class SpringPanel : MonoBehaviour {
    public Vector3 target;
    public float strength = 10f;

    void Update() {
        Vector3 now = transform.localPosition;
        Vector3 next = Vector3.Lerp(now, target, 1f - MathF.Exp(-strength * Time.deltaTime));
        if ((next - target).magnitude < 0.01f) {
            next = target;
            enabled = false;
        }
        transform.localPosition = next;
    }
}
