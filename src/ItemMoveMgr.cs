/*
 * Slides this object along local x by XOffset and back while "DoRotation" notifications carry
 * "true", and pauses it otherwise. Start records the start position and, when the parent has
 * exactly four children, this object's index among them. That index sets the timing of its tween.
 */
using UnityEngine;
using DG.Tweening;


public class ItemMoveMgr : MonoBehaviour
{
    public float XOffset;
    private float currentX;
    private Vector3 oriPos;
    private int currentIndex;
    private int allCount;
    void Start ()
    {
        // Extra runs first, so allCount and currentIndex are set before any notification arrives.
        Extra();
        currentX = transform.localPosition.x;
        oriPos = transform.localPosition;
        Debug.Log("CurrentX:" + currentX);
        NotificationCenter.DefaultCenter().AddObserver(this, "DoRotation");
    }

    void DoRotation(Notification note)
    {
        if (note.data.ToString().ToLower() == "true")
        {
            DoRotation(true);
        }
        else
        {
            DoRotation(false);
        }
    }

    void Update ()
    {
		
	}

    /// <summary>
    /// 隐藏与显示运动
    /// </summary>
    private void DoRotation(bool active)
    {
        if (active)
        {
            // Snaps back to the recorded start, so each restart begins from the same place.
            transform.localPosition = oriPos;
            if (allCount == 4)
            {
                // With four siblings, indices 1 and 2 wait 6 seconds and then loop forever. The
                // outer two go out and back once (2 yoyo loops of 3 s), so they finish just as the
                // middle pair starts.
                if (currentIndex == 1 || currentIndex == 2)
                {
                    transform.DOLocalMoveX(currentX - XOffset, 3).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).SetDelay(6);
                }
                else
                {
                    transform.DOLocalMoveX(currentX - XOffset, 3).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);
                }
            }
            else
            {
                // Any other sibling count loops forever with no delay.
                transform.DOLocalMoveX(currentX - XOffset, 3).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            
        }
        else
        {
            transform.DOPause();
        }
    }

    /// <summary>
    /// currentIndex stays 0 unless there are exactly four siblings, and it is only read in that
    /// case. The object must have a parent.
    /// </summary>
    void Extra()
    {
        Transform parent = transform.parent;
        allCount = parent.childCount;
        if (allCount == 4)
        {
            for (int i = 0; i < allCount; i++)
            {
                if (parent.GetChild(i).transform == transform)
                {
                    currentIndex = i;
                }
            }
        }
    }
}
