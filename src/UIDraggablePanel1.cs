/*
 * A recycling vertical list built on NGUI's UIScrollView. It keeps a window of row objects, the
 * visible rows plus four spare, in a linked list; as the view scrolls, rows move from one end to
 * the other and the caller's delegate refills them for their new index. Initialize clears
 * everything and starts a coroutine that, at the end of the frame, creates the window, places two
 * hidden dummy rows at the first and last index to give the scroll bounds, and sets the focus.
 * SetDragAmount and MoveRelative both call UpdatePositionFocus, which shifts the window when the
 * top cell changes. Row k sits at y = -cellHeight * k.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recycling list view for the world-ranking menu, community and comment lists: only a window of
/// rows exists, moved and refilled as the view scrolls.
/// </summary>
public class UIDraggablePanel1 : UIScrollView
{
    /// <summary>
    /// Fills a row for an index. It is set by Initialize and called on every refill, and it must
    /// set contents.index, because the window's ends are read from those indices.
    /// </summary>
    private UIDraggablePanel1.delegateSetContents m_delegateSetContents;

    public UIGrid Grid;
    public GameObject prefebContents;

    /// <summary>
    /// Two inactive copies of the row prefab, placed at the first and last index; their widgets are
    /// read even while inactive and give the scroll bounds for the whole list.
    /// </summary>
    private GameObject m_FirstDummy; // 배치의 기준이 될 더미데이터
    private GameObject m_LastDummy;

    private int m_CountRevision; // 여유분 생성(리스트 출력 갯수 + 여유분)

    private int m_CountContents; // 컨텐츠수
    private int m_ViewSize; // 실제 리스트 출력 갯수
    private int m_PrevFocus; // 이전 포커스
    private float ExtraFocus = 0.0f;

    private Vector3 m_vOrgPanelPos;    // 최초 지정된 위치
    private Vector4 m_vOrgClipPos;     // 최초 지정된 위치

    /// <summary>
    /// The window of live rows, ordered first to last by the index each one shows.
    /// </summary>
    public LinkedList<GridContents> m_LinkedListContents = new LinkedList<GridContents>(); // 컨텐츠들 n개로 되어있음

    public override void Awake()
    {
        base.Awake();

        // The start position and clip are saved so that RemoveAll and SetFocus can return the view
        // to them.
        m_vOrgPanelPos = mTrans.localPosition;
        m_vOrgClipPos = mPanel.finalClipRegion;

        m_CountRevision = 4;
    }

    public override void Start()
    {
        base.Start();
    }

    public override Bounds bounds
    {
        get
        {
            // The bounds span the two dummies rather than the live rows, so the scroll range
            // covers every entry even though only a window of rows exists.
            if (!mCalculatedBounds && m_FirstDummy != null && m_LastDummy != null)
            {
                mCalculatedBounds = true;
                mBounds = CalculateRelativeWidgetBounds(mTrans, m_FirstDummy.transform, m_LastDummy.transform);
            }
            return base.bounds;
        }
    }

    /// <summary>
    /// Takes the union of the corners of every widget under both templates, converted into root's
    /// local space; the bounds are zero when either template is missing or has no widget.
    /// </summary>
    static public Bounds CalculateRelativeWidgetBounds(Transform root, Transform firstTemplate, Transform lastTemplate)
    {
        if (firstTemplate == null || lastTemplate == null)
            return new Bounds(Vector3.zero, Vector3.zero);

        UIWidget[] widgets1 = firstTemplate.GetComponentsInChildren<UIWidget>(true);
        UIWidget[] widgets2 = lastTemplate.GetComponentsInChildren<UIWidget>(true);

        if (widgets1.Length == 0 || widgets2.Length == 0)
            return new Bounds(Vector3.zero, Vector3.zero);

        Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

        Matrix4x4 worldToLocal = root.worldToLocalMatrix;
        bool isSuccess = false;

        Vector3 localPos;
        for (int i = 0, imax = widgets1.Length; i < imax; ++i)
        {
            UIWidget w = widgets1[i];
            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; ++j)
            {
                localPos = worldToLocal.MultiplyPoint3x4(corners[j]);
                vMax = Vector3.Max(localPos, vMax);
                vMin = Vector3.Min(localPos, vMin);
            }
            isSuccess = true;
        }

        for (int i = 0, imax = widgets2.Length; i < imax; ++i)
        {
            UIWidget w = widgets2[i];
            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; ++j)
            {
                localPos = worldToLocal.MultiplyPoint3x4(corners[j]);
                vMax = Vector3.Max(localPos, vMax);
                vMin = Vector3.Min(localPos, vMin);
            }
            isSuccess = true;
        }
        if (isSuccess)
        {
            Bounds b = new Bounds(vMin, Vector3.zero);
            b.Encapsulate(vMax);
            return b;
        }
        return new Bounds(Vector3.zero, Vector3.zero);
    }

    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        base.SetDragAmount(x, y, updateScrollbars);
        UpdatePositionFocus();
    }

    public override void MoveRelative(Vector3 relative)
    {
        base.MoveRelative(relative);
        UpdatePositionFocus();
    }

    /// <summary>
    /// A count of 0 leaves the list emptied and starts nothing; the number of rows on screen is
    /// recomputed only for a vertical grid.
    /// </summary>
    public void Initialize(int count, delegateSetContents func, int focus = 0)
    {
        RemoveAll();

        if (count == 0)
            return;

        m_CountContents = count;
        m_delegateSetContents = func;

        if (Grid.arrangement == UIGrid.Arrangement.Vertical)
        {
            m_ViewSize = this.getVerticalCount();
        }

        // The setup coroutine is stopped by name first, so two Initialize calls in one frame build
        // a single window.
        StopCoroutine("CoroutinePanelSetup");
        StartCoroutine("CoroutinePanelSetup", focus);
    }

    IEnumerator CoroutinePanelSetup(int focus)
    {
        yield return new WaitForEndOfFrame();

        // Creates the window: with 5 visible rows it makes 9 rows, but only 3 when there are 3
        // entries.
        for (int i = 0; i < Mathf.Min(m_CountContents, m_ViewSize + m_CountRevision); i++)
            AddLast();

        SetBounds(m_CountContents);
        SetFocus(focus);
        UpdatePosition();
    }

    public int getVerticalCount()
    {
        // The rows that fit are the clip height divided by the cell height, truncated; a leftover
        // of more than a quarter cell is kept in ExtraFocus. For example, 650 over 120 gives 5
        // rows and 50 extra.
        int count = (int)(mPanel.finalClipRegion.w / Grid.cellHeight);

        float remove = mPanel.finalClipRegion.w - (count * Grid.cellHeight);

        if (Math.Abs(remove) > Grid.cellHeight / 4)
            ExtraFocus = Math.Abs(remove);

        return count;
    }

    private void SetBounds(int count)
    {
        if (m_FirstDummy == null)
        {
            m_FirstDummy = NGUITools.AddChild(Grid.gameObject, prefebContents);
            NGUITools.SetActive(m_FirstDummy, false);
        }
        if (m_LastDummy == null)
        {
            m_LastDummy = NGUITools.AddChild(Grid.gameObject, prefebContents);
            NGUITools.SetActive(m_LastDummy, false);
        }

        // The dummies sit at the first and last index: 12 entries with 120-high cells put the last
        // dummy at y -1320.
        m_FirstDummy.transform.localPosition = Vector3.zero;

        m_LastDummy.transform.localPosition = new Vector3(0, -Grid.cellHeight * (count - 1), 0);

        mCalculatedBounds = true;
        mBounds = CalculateRelativeWidgetBounds(mTrans, m_FirstDummy.transform, m_LastDummy.transform);

        Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
        // The spring pulls the panel back inside the new bounds if it now lies past them.
        SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, 8f, UpdatePositionFocus);
    }

    public override void UpdatePosition()
    {
        foreach (var contents in m_LinkedListContents)
        {
            if (contents == null || contents.obj == null) continue;

            Transform t = contents.obj.transform;
            t.localPosition = new Vector3(0, -Grid.cellHeight * contents.index, t.localPosition.z);
        }
    }

    public void UpdatePositionFocus()
    {
        // The top cell is the panel's y divided by the cell height, truncated: y 250 with 120-high
        // cells gives focus 2.
        int focus = (int)(mTrans.localPosition.y / Grid.cellHeight);
        if (focus == m_PrevFocus) return;

        if (focus > m_PrevFocus)
        {
            // Scrolling forward: the wanted first index is the focus minus a quarter of the view,
            // clamped so the window cannot pass the end; rows move front to back only when that
            // differs from the current first.
            int first = Mathf.Clamp(focus - m_ViewSize / 4, 0, m_CountContents - m_LinkedListContents.Count);
            if (FIRST_ITEM != null && first != FIRST_ITEM.index)
            {
                MoveContentsF2L(focus - m_PrevFocus);
            }
        }
        else if (focus < m_PrevFocus)
        {
            // Scrolling back: the wanted last index is clamped between the window size minus one
            // and the last entry; rows move back to front only when it differs from the current
            // last.
            int last = Mathf.Clamp(m_PrevFocus + m_ViewSize + 2, m_LinkedListContents.Count - 1, m_CountContents - 1);
            if (LAST_ITEM != null && last != LAST_ITEM.index)
            {
                MoveContentsL2F(m_PrevFocus - focus);
            }
        }

        m_PrevFocus = focus;
    }
    GridContents AddLast()
    {
        GridContents obj = new GridContents();
        obj.obj = NGUITools.AddChild(Grid.gameObject, prefebContents);
        // The copy must have a UIDragScrollView; pointing it at this view makes drags on a row
        // scroll the list.
        obj.obj.GetComponent<UIDragScrollView>().scrollView = this;
        UIPanel panel = obj.obj.GetComponent<UIPanel>();
        if (panel != null) UnityEngine.Object.Destroy(panel);
        m_LinkedListContents.AddLast(obj);
        return obj;
    }

    public void RemoveLast()
    {
        if (LAST_ITEM != null)
        {
            GameObject.Destroy(LAST_ITEM.obj);
            m_LinkedListContents.RemoveLast();
        }
    }

    public void RemoveAll()
    {
        // Every child of the grid is destroyed, the dummies included, so their references are
        // cleared and SetBounds makes new ones.
        foreach (Transform t in Grid.transform)
        {
            Destroy(t.gameObject);
        }

        m_LinkedListContents.Clear();
        m_FirstDummy = m_LastDummy = null;
        mTrans.localPosition = m_vOrgPanelPos;
        mPanel.clipOffset = m_vOrgClipPos;
        m_CountContents = 0;
    }

    public void RefreshAll(int maxContentsCount)
    {
        if (maxContentsCount == 0)
        {
            RemoveAll();
            return;
        }

        // Expects an earlier setup to have made the dummies; a changed count resizes the window
        // and refills every row.
        if (m_CountContents != maxContentsCount)
        {
            ReSizeContents(maxContentsCount);
            RefreshValueAll();
        }

        mCalculatedBounds = true;
        mBounds = CalculateRelativeWidgetBounds(mTrans, m_FirstDummy.transform, m_LastDummy.transform);

        Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
        SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, 8f, UpdatePositionFocus);
        mPanel.Refresh();
    }

    public void RefreshValueAll()
    {
        int valueCount = 0;
        // A window past the new end is pulled back so that it ends at the last entry.
        int firstIndex = Mathf.Clamp(m_LinkedListContents.First.Value.index, 0, m_CountContents - m_LinkedListContents.Count);

        foreach (var contents in m_LinkedListContents)
        {
            if (m_CountContents <= firstIndex + valueCount)
            {
                // Rows past the end keep their old content and are marked index 0.
                contents.index = 0;
                continue; // 최대값을 넘는 값에 대해서 table 컨텐츠를 초기화
            }

            m_delegateSetContents(contents, firstIndex + valueCount++);
        }

        UpdatePosition();
    }

    public void ReSizeContents(int count)
    {
        m_CountContents = count;

        int removeCount = m_LinkedListContents.Count - m_CountContents;

        if (m_CountContents < m_LinkedListContents.Count) // 리스트의 카운트가 지정된 카운트보다 많은 경우 線형 list remove
        {
            for (int i = 0; i < removeCount; i++)
                RemoveLast();
        }
        else if (m_CountContents > m_LinkedListContents.Count) // 리스트의 카운트가 지정된 카운트보다 적은 경우
        {
            // A list shorter than the window gets one row per entry (3 rows and 6 entries adds 3);
            // a longer list is filled up to the whole window.
            if (count < m_ViewSize + m_CountRevision)
            {
                for (int i = 0; i < -removeCount; i++)
                    AddLast();
            }
            else // a longer list gets the whole window
            {
                int addCount = m_ViewSize + m_CountRevision - m_LinkedListContents.Count;
                for (int i = 0; i < addCount; i++)
                    AddLast();
            }
        }

        SetBounds(m_CountContents);
    }
    public void SetFocus(int InFocus)
    {
        mTrans.localPosition = m_vOrgPanelPos;
        mPanel.clipOffset = m_vOrgClipPos;

        // currentFocus puts InFocus on the bottom visible row, and firstContents starts the window
        // two spare rows above it. With 5 visible rows, 20 entries and InFocus 12, the view starts
        // at 8 and the window covers 6 to 14.
        int currentFocus = Mathf.Clamp(InFocus - m_ViewSize + 1, 0, m_CountContents - m_ViewSize);
        int firstContents = Mathf.Clamp(InFocus - m_ViewSize - m_CountRevision / 2 + 1, 0, m_CountContents - m_LinkedListContents.Count);

        // The MoveRelative below calls UpdatePositionFocus, which then compares against this cell
        // rather than a stale one.
        m_PrevFocus = currentFocus; // 이전 포커스가 없기 때문에 현재 포커스 값으로 설정

        foreach (var contents in m_LinkedListContents)
        {
            m_delegateSetContents(contents, firstContents++);
        }

        // Any running spring is stopped so it does not pull the view during the jump.
        DisableSpring();
        // The leftover fraction is added only when the focus lies past the first screen.
        MoveRelative(new Vector3(0, (Grid.cellHeight * currentFocus) + (InFocus < m_ViewSize ? 0 : ExtraFocus), 0));

        UpdatePosition();
    }

    private void MoveContentsF2L(int count)
    {
        for (int i = 1; i <= count; i++)
        {
            // Indices past the end are not filled; the loop still uses up that step.
            if (LAST_ITEM.index + 1 < 0 || m_CountContents <= LAST_ITEM.index + 1) continue;

            GridContents contents = m_LinkedListContents.First.Value;
            m_LinkedListContents.RemoveFirst();
            m_delegateSetContents(contents, LAST_ITEM.index + 1);
            m_LinkedListContents.AddLast(contents);

            Transform t = contents.obj.transform;
            t.localPosition = new Vector3(0, -Grid.cellHeight * contents.index, t.localPosition.z);
        }
    }

    private void MoveContentsL2F(int count)
    {
        for (int i = 1; i <= count; i++)
        {
            if (FIRST_ITEM.index - 1 < 0 || m_CountContents <= FIRST_ITEM.index - 1) continue;

            GridContents contents = m_LinkedListContents.Last.Value;
            m_LinkedListContents.RemoveLast();
            m_delegateSetContents(contents, FIRST_ITEM.index - 1);
            m_LinkedListContents.AddFirst(contents);

            Transform t = contents.obj.transform;
            t.localPosition = new Vector3(0, -Grid.cellHeight * contents.index, t.localPosition.z);
        }
    }
    private GridContents FIRST_ITEM
    {
        get { return m_LinkedListContents.Count <= 0 ? null : m_LinkedListContents.First.Value; }
    }
    private GridContents LAST_ITEM
    {
        get { return m_LinkedListContents.Count <= 0 ? null : m_LinkedListContents.Last.Value; }
    }

    /// <summary>
    /// A live row object and the list index it currently shows.
    /// </summary>
    public class GridContents
    {
        public GameObject obj;
        public int index;
    }

    public delegate void delegateSetContents(GridContents contents, int index);
}
