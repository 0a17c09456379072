/*
 * While "DoRotation" notifications carry "true", loops this object's local rotation from identity
 * to EndRotation scaled by speed and back in 3-second yoyos. Any other value pauses the tween.
 */
using UnityEngine;
using DG.Tweening;

public class ItemRotationMgr : MonoBehaviour
{
    
    public float speed = 1;

    public Vector3 EndRotation;

    public Vector3 End
    {
        // Each Euler component is scaled, e.g. EndRotation (0,90,0) with speed 2 gives (0,180,0).
        get { return speed * EndRotation; }
    }

    // Use this for initialization
    void Start ()
    {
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

    // Update is called once per frame  
    void Update ()
    {
		
	}

    /// <summary>
    /// 隐藏与显示运动
    /// </summary>
    private void DoRotation(bool active)
    {
        if(active)
        {
            // Resetting to identity makes each restart begin from the same pose.
            transform.localRotation = Quaternion.identity;
            transform.DOLocalRotate(End, 3).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
        else
        {
            transform.DOPause();
        }
    }
}
