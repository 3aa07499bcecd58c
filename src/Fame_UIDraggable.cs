/*
 * Keeps a long vertical list scrollable in an NGUI scroll view with only the visible row count
 * plus four spare row objects, each rebound to a data index by a caller-given delegate. Hidden
 * first and last dummy rows stand for the whole list when the scroll bounds are measured.
 * Initialize resets the view and, after the end of the frame, a coroutine builds rows, places the
 * dummies and jumps to a focus index. Every drag or move then runs UpdatePositionFocus to rotate
 * rows through the linked list; rows here sit one pixel above their cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fame_UIDraggable : UIScrollView
{
    private Fame_UIDraggable.delegateSetContents m_delegateSetContents;

    public UIGrid Grid;
    public GameObject prefebContents;

    /// <summary>
    /// Inactive rows placed by SetBounds at the first and last data positions; only their widgets
    /// are measured, so the bounds cover rows that were never created.
    /// </summary>
    private GameObject m_FirstDummy; // 배치의 기준이 될 더미데이터
    private GameObject m_LastDummy;

    /// <summary>
    /// Set to 4 in Awake, so a 6-row view keeps 10 row objects.
    /// </summary>
    private int m_CountRevision; // 여유분 생성(리스트 출력 갯수 + 여유분)     

    private int m_CountContents; // 컨텐츠수
    private int m_ViewSize; // 실제 리스트 출력 갯수
    private int m_PrevFocus; // 이전 포커스
    /// <summary>
    /// Pixels of clip height left after whole rows, set by getVerticalCount and added by SetFocus
    /// when the focus is beyond the first screen.
    /// </summary>
    private float ExtraFocus = 0.0f;

    /// <summary>
    /// Taken in Awake, before any scroll, so RemoveAll and SetFocus can return the panel to its
    /// start.
    /// </summary>
    private Vector3 m_vOrgPanelPos;    // 최초 지정된 위치
    private Vector4 m_vOrgClipPos;     // 최초 지정된 위치

    /// <summary>
    /// Front node shows the lowest data index and each following node the next index; recycling
    /// assumes this run of consecutive indices.
    /// </summary>
    public LinkedList<GridContents> m_LinkedListContents = new LinkedList<GridContents>(); // 컨텐츠들 n개로 되어있음

    public override void Awake()
    {
        base.Awake();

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
            // Recomputes only when nothing is cached; SetBounds and RefreshAll fill the cache
            // themselves.
            if (!mCalculatedBounds && m_FirstDummy != null && m_LastDummy != null)
            {
                mCalculatedBounds = true;
                mBounds = CalculateRelativeWidgetBounds(mTrans, m_FirstDummy.transform, m_LastDummy.transform);
            }
            return base.bounds;
        }
    }


    /// <summary>
    /// Gathers the four corners of every UIWidget under both templates, inactive ones too, in
    /// root's space and returns the box around them. Example: corners at y 0 to 40 and -440 to -400
    /// give y -440 to 40. Null templates or templates without widgets give empty bounds.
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

        // The corners are in world space and must share root's space with the scroll view's
        // bounds.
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
            // A zero-size box at the minimum grown to the maximum covers every corner.
            Bounds b = new Bounds(vMin, Vector3.zero);
            b.Encapsulate(vMax);
            return b;
        }
        return new Bounds(Vector3.zero, Vector3.zero);
    }

    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        base.SetDragAmount(x, y, updateScrollbars);
        // Moves driven by the scrollbar rebind rows after the base class has moved the panel.
        UpdatePositionFocus();
    }

    public override void MoveRelative(Vector3 relative)
    {
        base.MoveRelative(relative);
        // Relative moves, the one in SetFocus included, rebind rows the same way.
        UpdatePositionFocus();
    }

    public void Initialize(int count, delegateSetContents func, int focus = 0)
    {
        // Old rows are cleared first; with a count of 0 no setup starts.
        RemoveAll();

        if (count == 0)
            return;

        m_CountContents = count;
        m_delegateSetContents = func;

        // Only a vertical grid sets m_ViewSize; otherwise it keeps its earlier value.
        if (Grid.arrangement == UIGrid.Arrangement.Vertical)
        {
            m_ViewSize = this.getVerticalCount();
        }

        // The name lets StopCoroutine cancel a setup still pending from an earlier call.
        StopCoroutine("CoroutinePanelSetup");
        StartCoroutine("CoroutinePanelSetup", focus);
    }

    IEnumerator CoroutinePanelSetup(int focus)
    {
        yield return new WaitForEndOfFrame();

        // Row count is min(count, view + spares): a 6-row view with 40 entries makes 10 rows, with
        // 2 entries makes 2.
        for (int i = 0; i < Mathf.Min(m_CountContents, m_ViewSize + m_CountRevision); i++)
            AddLast();

        // The bounds and row count must exist before SetFocus clamps against them.
        SetBounds(m_CountContents);
        SetFocus(focus);
        UpdatePosition();
    }



    public int getVerticalCount()
    {
        // Truncated count of whole rows in the clip height. Example: height 300 and cell 70 give 4
        // rows and 20 left; 20 exceeds 17.5, so ExtraFocus becomes 20. A smaller remainder keeps
        // the old ExtraFocus.
        int count = (int)(mPanel.finalClipRegion.w / Grid.cellHeight);

        float remove = mPanel.finalClipRegion.w - (count * Grid.cellHeight);

        if (Math.Abs(remove) > Grid.cellHeight / 4)
            ExtraFocus = Math.Abs(remove);


        return count;
    }

    private void SetBounds(int count)
    {

        // Recreates dummies that RemoveAll cleared, puts the first at the origin and the last at
        // row count - 1 with an offset chosen by the fame list, then caches the bounds and springs
        // the panel inside them.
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

        m_FirstDummy.transform.localPosition = Vector3.zero;

        // The threshold branch is tested first, so it wins even for a single entry when the
        // threshold is 1 or less.
        if (GlobalVars.Gworld_fame_List.Count >= Fame_Manager.instance.m_List_Btn_Start_Cnt)
        {

            m_LastDummy.transform.localPosition = new Vector3(0, -Grid.cellHeight * (count - 1) + 55, 0);

        }
        else if (GlobalVars.Gworld_fame_List.Count == 1)
        {

            m_LastDummy.transform.localPosition = new Vector3(0, -Grid.cellHeight * (count - 1), 0);

        }
        else {

            m_LastDummy.transform.localPosition = new Vector3(0, -Grid.cellHeight * (count - 1) + 1, 0);

        }




        mCalculatedBounds = true;
        mBounds = CalculateRelativeWidgetBounds(mTrans, m_FirstDummy.transform, m_LastDummy.transform);

        Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
        // Spring strength 8, with UpdatePositionFocus given as the callback.
        SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, 8f, UpdatePositionFocus);
    }

    public override void UpdatePosition()
    {
        foreach (var contents in m_LinkedListContents)
        {
            if (contents == null || contents.obj == null) continue;

            Transform t = contents.obj.transform;
            // Each row goes to -cellHeight * index + 1, keeping z; index 2 with 70-pixel cells
            // lands at y -139.
            t.localPosition = new Vector3(0, -Grid.cellHeight * contents.index+1, t.localPosition.z);
        }
    }

    public void UpdatePositionFocus()
    {
        // Top row index from the panel's y, truncated: y 150 with 70-pixel cells is focus 2.
        // Scrolling down moves front rows to the back when the clamped target first index differs
        // from the front row's; scrolling up moves back rows to the front when the clamped target
        // last index differs from the back row's.
        int focus = (int)(mTrans.localPosition.y / Grid.cellHeight);
        if (focus == m_PrevFocus) return;

        if (focus > m_PrevFocus)
        {
            int first = Mathf.Clamp(focus - m_ViewSize / 4, 0, m_CountContents - m_LinkedListContents.Count);
            if (FIRST_ITEM != null && first != FIRST_ITEM.index)
            {
                MoveContentsF2L(focus - m_PrevFocus);

            }
        }
        else if (focus < m_PrevFocus)
        {
            // Example: view 6, 10 rows, 40 entries, previous focus 10, focus 8 give last =
            // clamp(17, 9, 39) = 17; a back row at 19 differs, so 2 rows move.
            int last = Mathf.Clamp(m_PrevFocus + m_ViewSize + 1, m_LinkedListContents.Count - 1, m_CountContents - 1);
            if (LAST_ITEM != null && last != LAST_ITEM.index)
            {
                MoveContentsL2F(m_PrevFocus - focus);


            }
        }

        // Stored every time so the next call sees only the new change.
        m_PrevFocus = focus;
    }
    GridContents AddLast()
    {
        GridContents obj = new GridContents();
        obj.obj = NGUITools.AddChild(Grid.gameObject, prefebContents);
        // A UIDragScrollView on the prefab is required and is pointed at this view; any UIPanel on
        // the row is removed so the scroll view's panel draws it.
        obj.obj.GetComponent<UIDragScrollView>().scrollView = this;
        UIPanel panel = obj.obj.GetComponent<UIPanel>();
        if (panel != null) UnityEngine.Object.Destroy(panel);
        // index stays 0 until the delegate binds the row; this class only ever resets index to 0,
        // so the delegate must store the index it receives.
        m_LinkedListContents.AddLast(obj);
        return obj;
    }

    public void RemoveLast()
    {
        // No-op when there are no rows.
        if (LAST_ITEM != null)
        {
            GameObject.Destroy(LAST_ITEM.obj);
            m_LinkedListContents.RemoveLast();
        }
    }

    public void RemoveAll()
    {
        // The grid's children include the dummies, so their fields are nulled for SetBounds to
        // recreate.
        foreach (Transform t in Grid.transform)
        {
            Destroy(t.gameObject);
        }

        m_LinkedListContents.Clear();
        m_FirstDummy = m_LastDummy = null;
        mTrans.localPosition = m_vOrgPanelPos;
        // Only x and y of the stored clip region become the clip offset.
        mPanel.clipOffset = m_vOrgClipPos;
        m_CountContents = 0;
    }

    public void RefreshAll(int maxContentsCount)
    {
        // A 0 count clears the list. The same count just re-measures and springs back; a new count
        // first resizes and rebinds the rows.
        if (maxContentsCount == 0)
        {
            RemoveAll();
            return;
        }

        if (m_CountContents != maxContentsCount){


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
        // Needs at least one row, since it reads the first node. Rows are bound to consecutive
        // indices from firstIndex; those past the last entry get index 0 and no binding. Example:
        // 10 rows from 35 with a new count of 40 start at clamp(35, 0, 30) = 30.
        int valueCount = 0;
        // A window past the new end is pulled back so that it ends at the last entry.
        int firstIndex = Mathf.Clamp(m_LinkedListContents.First.Value.index, 0, m_CountContents - m_LinkedListContents.Count);

        foreach (var contents in m_LinkedListContents)
        {
            if (m_CountContents <= firstIndex + valueCount)
            {
                contents.index = 0;
                continue; // 최대값을 넘는 값에 대해서 table 컨텐츠를 초기화       
            }

            m_delegateSetContents(contents, firstIndex + valueCount++);

        }

        UpdatePosition();
    }

    /// <summary>
    /// Rows are added up to the window size, or up to the count when that is smaller.
    /// </summary>
    public void ReSizeContents(int count)
    {
        m_CountContents = count;

        // Positive is the number of rows to remove, negative to add. Example: 10 rows and 4
        // entries remove 6; 2 rows and 5 entries add 3; 2 rows and 40 entries with a window of 10
        // add 8.
        int removeCount = m_LinkedListContents.Count - m_CountContents;

        if (m_CountContents < m_LinkedListContents.Count) // 리스트의 카운트가 지정된 카운트보다 많은 경우 線형 list remove 
        {
            for (int i = 0; i < removeCount; i++)
                RemoveLast();
        }
        else if (m_CountContents > m_LinkedListContents.Count) // 리스트의 카운트가 지정된 카운트보다 적은 경우
        {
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

        // The dummies and bounds follow the new count.
        SetBounds(m_CountContents);
    }
    /// <summary>
    /// 지정된 인덱스에 포커스(InFocus가 0일경우 첫번째 인덱스, m_ViewSize일 경우 마지막 인덱스)
    /// </summary>
    /// <param name="InFocus"></param>
    public void SetFocus(int InFocus)
    {
        // Reset to the start so the move below is relative to the top.
        mTrans.localPosition = m_vOrgPanelPos;
        mPanel.clipOffset = m_vOrgClipPos;

        // currentFocus makes InFocus the bottom visible row; firstContents starts the rows half
        // the spares above it. Example: view 6, 4 spares, 10 rows, 40 entries, InFocus 15 give
        // currentFocus 10 and rows 9 through 18.
        int currentFocus = Mathf.Clamp(InFocus - m_ViewSize + 1, 0, m_CountContents - m_ViewSize);
        int firstContents = Mathf.Clamp(InFocus - m_ViewSize - m_CountRevision / 2 + 1, 0, m_CountContents - m_LinkedListContents.Count);

        m_PrevFocus = currentFocus; // 이전 포커스가 없기 때문에 현재 포커스 값으로 설정

        foreach (var contents in m_LinkedListContents)
        {
            m_delegateSetContents(contents, firstContents++);
        }

        // Cancels the spring from SetBounds so it does not drag the panel off this jump; the
        // UpdatePositionFocus run by MoveRelative compares with the m_PrevFocus set above.
        DisableSpring();
        MoveRelative(new Vector3(0, (Grid.cellHeight * currentFocus) + (InFocus < m_ViewSize ? 0 : ExtraFocus) - 72, 0));



        UpdatePosition();
    }

    /// <summary>
    /// 포커스를 기준으로 위의 리스트 컨텐츠를 아래로 변경하는 함수
    /// </summary>
    /// <param name="count"></param>
    private void MoveContentsF2L(int count)
    {
        // Moves front rows to the back, each bound to one past the back row's index and placed at
        // once; steps past the last entry are skipped. Example: rows 0 to 9 of 40 moved by 3
        // become 3 to 12.
        for (int i = 1; i <= count; i++)
        {
            if (LAST_ITEM.index + 1 < 0 || m_CountContents <= LAST_ITEM.index + 1) continue;

            GridContents contents = m_LinkedListContents.First.Value;
            m_LinkedListContents.RemoveFirst();
            // Read after RemoveFirst, LAST_ITEM is still the previous back row.
            m_delegateSetContents(contents, LAST_ITEM.index + 1);
            m_LinkedListContents.AddLast(contents);

            Transform t = contents.obj.transform;
            t.localPosition = new Vector3(0, -Grid.cellHeight * contents.index+1, t.localPosition.z);
        }
    }

    private void MoveContentsL2F(int count)
    {
        // Reverse of MoveContentsF2L: back rows move to the front bound to one less than the front
        // row's index; steps below index 0 are skipped.
        for (int i = 1; i <= count; i++)
        {
            if (FIRST_ITEM.index - 1 < 0 || m_CountContents <= FIRST_ITEM.index - 1) continue;

            GridContents contents = m_LinkedListContents.Last.Value;
            m_LinkedListContents.RemoveLast();
            m_delegateSetContents(contents, FIRST_ITEM.index - 1);
            m_LinkedListContents.AddFirst(contents);

            Transform t = contents.obj.transform;
            t.localPosition = new Vector3(0, -Grid.cellHeight * contents.index+1, t.localPosition.z);
        }
    }
    /// <summary>
    /// 현재 First에 위치하고 있는 contents를 Value를 통해 리턴 함
    /// </summary>
    private GridContents FIRST_ITEM
    {
        // Returns null when empty, which UpdatePositionFocus tests before recycling.
        get { return m_LinkedListContents.Count <= 0 ? null : m_LinkedListContents.First.Value; }
    }
    /// <summary>
    /// 현재 Last 위치하고 있는 contents를 Value를 통해 리턴 함
    /// </summary>
    private GridContents LAST_ITEM
    {
        get { return m_LinkedListContents.Count <= 0 ? null : m_LinkedListContents.Last.Value; }
    }

    /// <summary>
    /// A reusable row with the data index it currently shows.
    /// </summary>
    public class GridContents
    {
        public GameObject obj;
        public int index;
    }

    /// <summary>
    /// Callback that fills a row for a data index; Initialize receives it.
    /// </summary>
    public delegate void delegateSetContents(GridContents contents, int index);
}
