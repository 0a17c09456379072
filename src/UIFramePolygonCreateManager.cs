/*
 * Lets the user draw a polygon outline by clicking on colliders, keeping the points in ptList and
 * drawing them with lineRenderer. In insert mode each click is flattened to z = 0, rounded with
 * RoundM and snapped to the previous point when nearly aligned. A click within 0.05 of the first
 * point closes the shape. Each placed point gets a marker with PolygonData, whose move events
 * write back into ptList, and UpdatePt redraws the line after each change.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Comm;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIFramePolygonCreateManager : MonoBehaviour
{
    private PolygonMode polygonMode;
    private UnityEngine.Object _polygonPrefab;
    public GameObject PolygonElementGroup;
    public LineRenderer lineRenderer;

    public Button InsertPtBtn;
    public Button ClearPtBtn;
    public Button AlignPtBtn;
    public Button DragPtBtn;
    private float dis = 0.1f;
    /// <summary>
    /// Snap thresholds for RecalPt: on the axis where the new point is closer to the reference, a
    /// gap under 0.1 is snapped away.
    /// </summary>
    private float disH = 0.1f;
    private float disV = 0.1f;
    public List<Vector3> ptList = new List<Vector3>();
    private Vector3 prePt = Vector3.zero;

    public event Action<string> OnFramePolygonSizeDetermined;

    void Awake()
    {
        _polygonPrefab = Resources.Load("Prefab/Polygon/PolygonElement", typeof(GameObject));
        polygonMode = PolygonMode.Null;
        InsertPtBtn.onClick.AddListener(DoInsertPt);
        ClearPtBtn.onClick.AddListener(DoClearPt);
        AlignPtBtn.onClick.AddListener(DoAlignPt);
        DragPtBtn.onClick.AddListener(DoDragPt);
    }

    private void DoDragPt()
    {
        polygonMode = PolygonMode.DragPt;
    }

    private void DoAlignPt()
    {
    }

    private void DoClearPt()
    {
        ptList.Clear();
        for (int i = PolygonElementGroup.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(PolygonElementGroup.transform.GetChild(i).gameObject);
        }

        UpdatePt();
        polygonMode = PolygonMode.InsertPt;
    }

    private void DoInsertPt()
    {
        polygonMode = PolygonMode.InsertPt;
    }

    // Update is called once per frame
    void Update()
    {
        // IsOnUGUI keeps clicks on the panel's own buttons from also placing points.
        if (polygonMode == PolygonMode.InsertPt && Input.GetMouseButtonDown(0) && !VirtualCCHelper.IsOnUGUI())
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            // Clicks that hit no collider add nothing.
            if (Physics.Raycast(ray, out hitInfo))
            {
                Vector3 tempPt = new Vector3(hitInfo.point.x, hitInfo.point.y, 0);
                tempPt = VirtualCCHelper.RoundM(tempPt);
                // Rounding comes before snapping. For example, with prePt at (1, 1, 0), a click at
                // (1.05, 2, 0) has a 0.05 gap in x and 1 in y, so it becomes (1, 2, 0).
                tempPt = RecalPt(tempPt);
                // 先对比一下，是否重复
                if (ptList.Count > 1)
                {
                    var res = Vector3.Distance(ptList[0], tempPt);
                    // Closing needs at least two placed points. It appends the first point again
                    // with no marker, so the line ends where it began, and the Null mode ignores
                    // further clicks.
                    if (res < 0.05f)
                    {
                        ptList.Add(ptList[0]);
                        UpdatePt();
                        polygonMode = PolygonMode.Null;
                        Debug.Log("Draw OK");
                        return;
                    }
                }



                var obj = Instantiate(_polygonPrefab) as GameObject;
                if (obj != null)
                {
                    obj.transform.position = tempPt;
                    var polygonData = obj.AddComponent<PolygonData>();
                    polygonData.OnPostionChanged += DoPosChanged;
                    polygonData.OnPostionRefresh += DoRefreshPoly;
                    // id equals the index this point takes in ptList, because the Add below comes
                    // after it.
                    polygonData.id = ptList.Count;
                    obj.transform.SetParent(PolygonElementGroup.transform);
                }
                ptList.Add(tempPt);
                UpdatePt();
                prePt = tempPt;
            }
        }
    }

    private void DoRefreshPoly()
    {
        Debug.Log("DoRefresh");
        // Re-snaps each interior point against its already updated predecessor, skipping the first
        // and last entries; only ptList changes, and the line is redrawn at the next UpdatePt.
        for (int i = 1; i < ptList.Count - 1; i++)
        {
            var res = RecalPt(ptList[i], ptList[i - 1]);
            res = VirtualCCHelper.RoundM(res);
            ptList[i] = res;
        }
    }

    private void DoPosChanged(int arg1, Vector3 arg2)
    {
        // Closed is worked out before the write, since moving the first point would otherwise
        // break the equality test.
        bool closed = ptList.Count > 1 && ptList[0] == ptList[ptList.Count - 1];
        if (ptList.Count > arg1)
        {
            ptList[arg1] = arg2;
        }
        // Keeps both ends identical: with four entries where [0] equals [3], moving point 0 to p
        // sets both [0] and [3] to p.
        if (closed && (arg1 == 0 || arg1 == ptList.Count - 1))
        {
            ptList[0] = arg2;
            ptList[ptList.Count - 1] = arg2;
        }
        UpdatePt();
    }

    /// <summary>
    /// 坐标纠偏, 先X,再Y
    /// </summary>
    /// <param name="value"></param>
    Vector3 RecalPt(Vector3 value)
    {
        var dis = Vector3.Distance(value, prePt);
        if (dis < 0.0005f)
        {
            return value;
        }
        var disH = Math.Abs(value.x - prePt.x);
        var disV = Math.Abs(value.y - prePt.y);

        if (disH < disV)
        {
            if (disH < this.disH)
            {
                return new UnityEngine.Vector3(prePt.x, value.y, value.z);
            }
        }
        else
        {
            if (disV < this.disV)
            {
                return new UnityEngine.Vector3(value.x, prePt.y, value.z);
            }
        }
        return value;
    }

    /// <summary>
    /// 坐标纠偏, 先X,再Y
    /// </summary>
    /// <param name="value"></param>
    ///<param name="_preValue"></param>
    Vector3 RecalPt(Vector3 value, Vector3 _preValue)
    {
        // Same snapping as the overload above, but measured against the given point instead of
        // prePt.
        var dis = Vector3.Distance(value, _preValue);
        if (dis < 0.0005f)
        {
            return value;
        }
        var disH = Math.Abs(value.x - _preValue.x);
        var disV = Math.Abs(value.y - _preValue.y);

        if (disH < disV)
        {
            if (disH < this.disH)
            {
                return new UnityEngine.Vector3(_preValue.x, value.y, value.z);
            }
        }
        else
        {
            if (disV < this.disV)
            {
                return new UnityEngine.Vector3(value.x, _preValue.y, value.z);
            }
        }
        return value;
    }

    /// <summary>
    /// 刷新折线
    /// </summary>
    void UpdatePt()
    {
        // positionCount is set first so that every index passed to SetPosition is in range.
        lineRenderer.positionCount = ptList.Count;
        for (int i = 0; i < ptList.Count; i++)
        {
            lineRenderer.SetPosition(i, ptList[i]);
        }
    }

    private void OnButtonCancel()
    {
        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            // Fades the panel out over 0.5 seconds with DOTween before deactivating it; without a
            // CanvasGroup the panel hides at once.
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void OnButtonOk()
    {
        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.DOFade(0f, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
