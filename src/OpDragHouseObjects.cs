/*
 * Sets up a drag tool for house objects. A mouse press on an object whose hit GameObject has a
 * BaseView stores that transform as the target. An isDraging flag blocks new picks while a drag
 * runs. SetAxisVectors picks a list of axis directions from the target's view type, and the list
 * is cleared each time the component is enabled.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dest.Math;
public class OpDragHouseObjects : MonoBehaviour
{
    /// <summary>
    /// Set by GetTarget from the clicked BaseView. SetAxisVectors reads its view components.
    /// </summary>
    Transform target;
    List<Vector3> axisVectors;
    bool isDraging = false;
    bool isSwithTarget = false;

    enum TargetType
    {
        Vertex = 0,
        Liang = 1,
        Plane = 2,
    }
    void Start()
    {
        axisVectors = new List<Vector3>();
    }

    void OnEnable()
    {
        // On the first activation OnEnable runs before Start, so the list may still be null here.
        // On later enables it is only cleared.
        if (axisVectors == null)
        {
            axisVectors = new List<Vector3>();
        }
        else
        {
            axisVectors.Clear();
        }
    }
    private void Awake()
    {
       
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void GetTarget()
    {
        // No new target is picked while a drag is in progress.
        if (isDraging)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.GetComponent<BaseView>() != null)
                {
                    // Only the GameObject that owns the hit collider is checked for a BaseView.
                    // Parent objects are not searched.
                    target = hit.collider.gameObject.GetComponent<BaseView>().transform;

                }
            }
        }

    }
    private IEnumerator DragTarget()
    {

        isDraging = true;


        // Unit direction from the target toward this component's own position.
        Vector3 planeNormal = (transform.position - target.position).normalized;

        while (Input.GetMouseButtonUp(0))
        {
            yield return null;
        }
        isDraging = false;
    }




    void OnRenderObject()
    {

    }

    void RenderVertexDragGizmo()
    {
        if (target.GetComponent<SunHouseVertexView>() == null)
        {
            return;
        }
    }
    void RenderLiangDragGizmo()
    {

    }
    void RenderPlaneDragGizmo()
    {

    }



    /// <summary>
    /// Vertex, Liang and plane views each get a one-element list holding Vector3.up. A target with
    /// none of these views leaves the list as it was.
    /// </summary>
    void SetAxisVectors()
    {
        if (target == null)
        {
            return;
        }
        if (target.transform.GetComponent<SunHouseVertexView>() != null)
        {
            axisVectors = new List<Vector3>
            {
                Vector3.up
            };
        }
        else if (target.transform.GetComponent<SunHouseLiangView>() != null)
        {
            axisVectors = new List<Vector3>
            {
                Vector3.up
            };
        }
        else if (target.transform.GetComponent<SunHousePlaneView>() != null)
        {
            axisVectors = new List<Vector3>
            {
                Vector3.up
            };
        }
    }


    void DrawAxisVectorLine()
    {
    }
}
