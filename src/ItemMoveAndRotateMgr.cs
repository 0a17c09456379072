/*
 * Animates this object's children as folding leaves. Start splits the children into two lists, and
 * a "DoRotation" notification drives them: "true" starts endless yoyo rotate and slide tweens, and
 * anything else pauses them. RightMove and LeftMove share moveDistance and build the same pattern
 * with mirrored rotation signs.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Comm;

public class ItemMoveAndRotateMgr : MonoBehaviour
{
    public int rightCount;
    public LeafOpenMethod leafOpenMethod;
    public int leftCount;
    List<Transform> rightList = new List<Transform>();
    List<Transform> leftList = new List<Transform>();

    private float moveDistance;
    private int rightMoveCount;
    private int leftMoveCount;
    public float width;


	void Start ()
    {
        // The first leftCount children go to rightList and the rest to leftList, which is then
        // reversed; e.g. 6 children with leftCount 2 give rightList [0,1] and leftList [5,4,3,2].
        for (int i = 0; i < leftCount; i++)
        {
            rightList.Add(transform.GetChild(i));
        }
        for (int i = leftCount; i < transform.childCount; i++)
        {
            leftList.Add(transform.GetChild(i));
        }
        leftList.Reverse();
        // Subscribes this object to "DoRotation" notifications by name.
        NotificationCenter.DefaultCenter().AddObserver(this,"DoRotation");
    }

    

    void DoRotation(Notification note)
    {
        // Only the case-insensitive text "true" starts motion, using the inspector's
        // leafOpenMethod; any other value pauses. note.data must not be null, because ToString is
        // called on it.
        if(note.data.ToString().ToLower() == "true")
        {
            DoRotation(true, leafOpenMethod);
        }
        else
        {
            DoRotation(false);
        }
    }

    /// <summary>
    /// 隐藏与显示运动
    /// </summary>
    private void DoRotation(bool active, LeafOpenMethod leafOpenMethod = LeafOpenMethod.Out)
    {
        // Starting adds new tweens on both sides; stopping only pauses them, leaving the children
        // mid-motion until the next start rewinds them.
        if(active)
        {
            RightMove(leafOpenMethod);
            LeftMove(leafOpenMethod);
        }
        else
        {
            for (int i = 0; i < rightList.Count; i++)
            {
                rightList[i].DOPause();
            }
            for (int i = 0; i < leftList.Count; i++)
            {
                leftList[i].DOPause();
            }
        }
    }

    void RightMove(LeafOpenMethod leafOpenMethod = LeafOpenMethod.Out)
    {
        // onceFlag sets the rotation sign: Out gives -1, and any other method gives +1.
        int onceFlag = 1;
        if (leafOpenMethod == LeafOpenMethod.Out)
        {
            onceFlag = -1;
        }
        rightMoveCount = 1;
        for (int i = 0; i < rightList.Count; i++)
        {
            if (rightList.Count == 0)
            {
                return;
            }
            // Rewinding returns the child to where its earlier tweens began, so a new start does
            // not begin from a paused mid-position.
            rightList[i].DORewind();
            // A single child only swings 90 degrees about Y, and no slide is computed.
            if (rightList.Count == 1)
            {
                rightList[i].DOLocalRotate(new Vector3(0, 90 * onceFlag, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                return;
            }
            // Half the local x gap between the first two children, e.g. x 2 and 0 give 1; the
            // value is the same on every pass.
            moveDistance = (float)((rightList[0].transform.localPosition.x - rightList[1].transform.localPosition.x) * 0.5);
            // Even indices turn by +60·onceFlag and odd ones by -60·onceFlag, so neighbours fold
            // in opposite directions.
            if (i % 2 == 0)
                rightList[i].DOLocalRotate(new Vector3(0, 60 * onceFlag, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            else
                rightList[i].DOLocalRotate(new Vector3(0, -60 * onceFlag, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            // Child 0 only rotates; the others also slide by moveDistance times rightMoveCount,
            // yoyoing every 2 seconds.
            if (i != 0)
            {
                rightList[i].DOBlendableLocalMoveBy(new Vector3(moveDistance * rightMoveCount, 0, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            // The multiplier rises after each even index above 0, so indices 1–2 slide 1×, 3–4
            // slide 2× and 5–6 slide 3×.
            if (i % 2 == 0 && i != 0)
            {
                rightMoveCount++;
            }
        }
    }

    /// <summary>
    /// Mirrors RightMove on leftList with the rotation signs reversed. Because leftList is
    /// reversed, its first two entries are the last two children, so moveDistance's sign follows
    /// their order.
    /// </summary>
    void LeftMove(LeafOpenMethod leafOpenMethod = LeafOpenMethod.Out)
    {
        int onceFlag = 1;
        if (leafOpenMethod == LeafOpenMethod.Out)
        {
            onceFlag = -1;
        }
        leftMoveCount = 1;
        for (int i = 0; i < leftList.Count; i++)
        {
            if (leftList.Count == 0)
            {
                return;
            }
            leftList[i].DORewind();
            if (leftList.Count == 1)
            {
                leftList[i].DOLocalRotate(new Vector3(0,-90 * onceFlag, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                return;
            }
            moveDistance = (float)((leftList[0].transform.localPosition.x- leftList[1].transform.localPosition.x) * 0.5);
            if (i % 2 == 0)
                leftList[i].DOLocalRotate(new Vector3(0, -60 * onceFlag, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            else
                leftList[i].DOLocalRotate(new Vector3(0, 60 * onceFlag, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            if (i != 0)
            {
                leftList[i].DOBlendableLocalMoveBy(new Vector3(moveDistance * leftMoveCount, 0, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            if (i % 2 == 0 && i != 0)
            {
                leftMoveCount++;
            }
        }
    }

    void Update()
    {

	}
}
