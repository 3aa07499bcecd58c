// Replacement for the NGUI plug-in (global namespace), written from the game's callers: widgets
// hold their state (nothing is drawn), the panel keeps its clip region, the scroll view moves the
// panel, and the tweens animate across frames.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    /// <summary>The widget's rectangle, centred on its transform, in world space.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            float w = width * 0.5f, h = height * 0.5f;
            return new Vector3[] {
                toWorld.MultiplyPoint3x4(new Vector3(-w, -h, 0)), toWorld.MultiplyPoint3x4(new Vector3(-w, h, 0)),
                toWorld.MultiplyPoint3x4(new Vector3(w, h, 0)), toWorld.MultiplyPoint3x4(new Vector3(w, -h, 0)) };
        }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellHeight = 200f;
}

public class UIPanel : MonoBehaviour
{
    /// <summary>Centre x, y and size z (width), w (height) of the clip area.</summary>
    public Vector4 baseClipRegion = new Vector4(0, 0, 300, 300);
    public Vector2 clipOffset;

    public Vector4 finalClipRegion => new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);

    /// <summary>
    /// How far the panel must move to bring content spanning min..max back inside the clip area:
    /// content taller than the area fills it, shorter content sits at its top (left).
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 clip = finalClipRegion;
        return new Vector3(
            -Constrain(-max.x, -min.x, -(clip.x + clip.z * 0.5f), -(clip.x - clip.z * 0.5f)),
            Constrain(min.y, max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f), 0);
    }

    static float Constrain(float contentMin, float contentMax, float areaMin, float areaMax)
    {
        if (contentMax - contentMin < areaMax - areaMin || contentMax < areaMax) return areaMax - contentMax;
        if (contentMin > areaMin) return areaMin - contentMin;
        return 0f;
    }

    public void Refresh() { }
}

public class UIScrollView : MonoBehaviour
{
    protected Transform mTrans;
    protected UIPanel mPanel;
    protected bool mCalculatedBounds;
    protected Bounds mBounds;

    public virtual void Awake()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();
    }

    public virtual void Start() { }

    public virtual Bounds bounds => mBounds;

    /// <summary>Scrolls so that 0 shows the top (left) of the bounds and 1 the bottom (right).</summary>
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = bounds;
        Vector4 clip = mPanel.finalClipRegion;
        float cx = b.min.x + clip.z * 0.5f + (b.size.x - clip.z) * x;
        float cy = b.max.y - clip.w * 0.5f - (b.size.y - clip.w) * y;
        MoveRelative(new Vector3(clip.x - cx, clip.y - cy, 0));
    }

    /// <summary>Moves the panel and its clip offset the other way, so the view scrolls.</summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        mTrans.localPosition += relative;
        Vector2 offset = mPanel.clipOffset;
        mPanel.clipOffset = new Vector2(offset.x - relative.x, offset.y - relative.y);
    }

    public virtual void UpdatePosition() { }

    public void DisableSpring()
    {
        GetComponent<SpringPanel>().enabled = false;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>Moves the panel to the target at once, then calls back.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength, OnFinished onFinished)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>();
        spring.target = pos;
        UIPanel panel = go.GetComponent<UIPanel>();
        Vector3 move = pos - go.transform.localPosition;
        go.transform.localPosition = pos;
        panel.clipOffset = new Vector2(panel.clipOffset.x - move.x, panel.clipOffset.y - move.y);
        if (onFinished != null) onFinished();
        return spring;
    }
}

/// <summary>Animates from, to over duration seconds across frames once played.</summary>
public abstract class UITweener : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float factor;
    bool playing;
    bool forward = true;

    public void ResetToBeginning() { factor = 0f; }

    public void Play(bool forward)
    {
        this.forward = forward;
        playing = true;
    }

    void Update()
    {
        if (!playing) return;
        factor = duration > 0f ? Mathf.Min(1f, factor + Time.deltaTime / duration) : 1f;
        Apply(Vector3.Lerp(from, to, forward ? factor : 1f - factor));
        if (factor >= 1f) playing = false;
    }

    protected abstract void Apply(Vector3 value);
}

public class TweenScale : UITweener
{
    protected override void Apply(Vector3 value) { transform.localScale = value; }
}

public class TweenPosition : UITweener
{
    protected override void Apply(Vector3 value) { transform.localPosition = value; }
}

public static class NGUITools
{
    /// <summary>A copy of the prefab as a child of the parent, keeping the prefab's name.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Engine.Instantiate(prefab);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
