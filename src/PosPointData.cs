/*
 * Draws this point's index as on-screen text above it on every GUI pass while its FrameBase's
 * PosPointShowFlag is set. The index and frame come from the inspector or SetData, and Awake
 * caches the main camera.
 */
using UnityEngine;
using Assets.Scripts.Comm;

public class PosPointData : MonoBehaviour
{
    [SerializeField] private int index; 
    [SerializeField] private FrameBase frameBase;
    private Camera targetMainCamera;

    public int Index
    {
        get
        {
            return index;
        }

        set
        {
            index = value;
        }
    }

    public FrameBase FrameBase
    {
        get
        {
            return frameBase;
        }

        set
        {
            frameBase = value;
        }
    }

    private void Awake()
    {
        targetMainCamera = Camera.main;
    }

    private void OnGUI()
    {
        if (frameBase == null)
        {
            return;
        }
        if (frameBase.PosPointShowFlag)
        {
            // The label anchor is 0.1 world units above the point.
            Vector3 worldToScreenPos = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
            Vector2 pos = targetMainCamera.WorldToScreenPoint(worldToScreenPos);
            // Screen y counts up from the bottom, but GUI rects count down from the top; e.g.
            // height 1080 and screen y 300 give GUI y 780.
            pos = new Vector2(pos.x, Screen.height - pos.y);

            Vector2 v2 = GUI.skin.label.CalcSize(new GUIContent(index.ToString()));
            GUI.color = Color.yellow;
            // A small yellow label in the default skin, centred horizontally and sitting just
            // above the anchor.
            GUI.Label(new Rect(pos.x - v2.x / 2, pos.y - v2.y, v2.x, v2.y), index.ToString());

            GUIStyle newFontStyle = new GUIStyle();
            newFontStyle.alignment = TextAnchor.MiddleCenter;
            newFontStyle.fontSize = 36;
            newFontStyle.normal.textColor = Color.red;
            // A second label in a 200×50 box centred on the anchor, with red 36-size text,
            // overlapping the first.
            GUI.Label(new Rect(pos.x - 100, pos.y - 25, 200, 50), "编号：" + index.ToString(), newFontStyle);
        }
    }

    public void SetData(FrameBase _frameBase, int _index)
    {
        index = _index;
        frameBase = _frameBase;
    }
}
