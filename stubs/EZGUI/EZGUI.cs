// Stand-in for the EZ GUI sprite and text library: each class keeps its state so that it can be
// read and printed; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    public Color color = Color.white;
    public void SetColor(Color c) { color = c; }
}

/// <summary>A sprite sheet; frame is the picture shown.</summary>
public class PackedSprite : SpriteRoot
{
    public int frame;
}

public class SimpleSprite : SpriteRoot { }

public class SpriteText : SpriteRoot
{
    public string Text = string.Empty;
}

/// <summary>Transitions for transitionTime seconds from its start.</summary>
public class UIPanel : MonoBehaviour
{
    public float transitionTime;
    float endTime;
    void Start() { endTime = Time.time + transitionTime; }
    public bool IsTransitioning { get { return Time.time < endTime; } }
}

public class UIListItemContainer : MonoBehaviour
{
    public Camera RenderCamera;
}

public class UIScrollList : MonoBehaviour
{
    public float itemSpacing = 40;
    public int scrolledTo;
    readonly List<UIListItemContainer> items = new List<UIListItemContainer>();

    public int Count { get { return items.Count; } }
    public UIListItemContainer GetItem(int index) { return items[index]; }

    public void AddItem(UIListItemContainer item)
    {
        item.transform.parent = transform;
        items.Add(item);
    }

    /// <summary>Lays the active items out one under another.</summary>
    public virtual void PositionItems()
    {
        float y = 0;
        foreach (UIListItemContainer item in items.FindAll(i => i.gameObject.active))
        {
            item.transform.localPosition = new Vector3(0, y, 0);
            y -= itemSpacing;
        }
    }

    public void ScrollToItem(int index, float scrollTime) { scrolledTo = index; }
}

public class EZScreenPlacement : MonoBehaviour
{
    public Vector3 screenPos;
    public void SetCamera() { transform.position = screenPos; }
}
