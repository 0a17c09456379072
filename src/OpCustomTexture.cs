/*
 * Places a custom texture on a clicked plane, or selects an existing texture that is clicked. A
 * template set from outside in _needAddCustomTextureBean is cloned at the hit point and oriented
 * from the plane normal. Vertical and horizontal planes use different orientation methods. The
 * template is cleared after one placement, so each choice places once. Disabling the tool
 * unselects everything and hides the texture list view.
 */
using System.Collections;
using SunHouse.View;
using UnityEngine;
using Assets.Scripts.App.Scene;
using Assets.Scripts.App.Core;
using Assets.Scripts.Extensions;
using SunHouse.Bean;
using SunHouse.Event;

internal class OpCustomTexture : MonoBehaviour
{
    /// <summary>
    /// Set from outside before a click; null means no texture is waiting to be placed.
    /// </summary>
    public CustomTextureBean _needAddCustomTextureBean;
 

    // Update is called once per frame
    private void Update()
    {
        // A press over the UI starts no click check; OnClick tests the UI again at release time.
        if (FairyGUI.Stage.isTouchOnUI)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            StartCoroutine(CheckClick(Input.mousePosition));
        }
    }

    private IEnumerator CheckClick(Vector3 last)
    {
        while (!Input.GetMouseButtonUp(0))
        {
            yield return null;
        }

        var distance = Vector3.Distance(Input.mousePosition, last);
        if (distance < 10)
        {
            OnClick();
        }
    }

    private void OnDisable()
    {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        UIManager<CustomTextureListView>.HideView();
    }

    private void OnClick()
    {
        if (FairyGUI.Stage.isTouchOnUI)
        {
            return;
        }

        //射线检测
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            var go = hit.collider.gameObject;
            var view = go.GetComponentInParent<SunHousePlaneView>();
            if (view != null)
            {   
                var normal = view.SunHousePlaneBean.Normal();
                var point = hit.point;
                if (_needAddCustomTextureBean == null)
                {
                    // With no template chosen, a plane click only shows this dialog.
                    App.ShowDilog("请选择想要创建的贴图");
                    return;
                }
                var customTextureBean = _needAddCustomTextureBean.CloneModel();
                if (customTextureBean != null)
                {
                    // Everything else is unselected before the new texture is added as the
                    // selected one.
                    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                    customTextureBean.Position = point;
                    // Example: a normal of (0,0,1) has y = 0, below 0.01, so it takes the
                    // upright-plane branch; a floor normal of (0,1,0) takes the rotation branch
                    // below.
                    if (System.Math.Abs(normal.normalized.y) < 0.01)
                    {
                        // For an upright plane the axes are built by hand: z faces into the plane,
                        // y stays world up and x is y turned -90 degrees about z, so the texture
                        // stays level.
                        var tmpNormal = -normal.normalized;
                        var tmpY = Vector3.up;
                        var tmpX = tmpY.V3RotateAround(tmpNormal, -90).normalized;
                        var axis = new System.Collections.Generic.List<Vector3>() {tmpX, tmpY, tmpNormal};
                        var tmpMatrix = TransferMatrixUtils.GetTransferMatrixFromDefault(axis, customTextureBean.Position);
                        customTextureBean.Rotation = tmpMatrix.rotation.eulerAngles;
                        customTextureBean.Normal = tmpNormal;
                    }
                    else
                    {
                        // For other planes the texture's forward axis is turned onto the plane
                        // normal.
                        customTextureBean.Rotation = Quaternion.FromToRotation(Vector3.forward, normal).eulerAngles;
                        customTextureBean.Normal = normal;
                    }
                    customTextureBean.Select = true;
                    SunHouseBean.Cur().AddCustomTexture(customTextureBean);
                    // Cleared so the next click selects instead of placing another copy.
                    _needAddCustomTextureBean = null;
                }
            }

            // Checked even after a placement; a hit on an existing texture selects only that one.
            var textureView = go.GetComponentInParent<CustomTextureView>();
            if (textureView != null)
            {
                App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                App.Dispatch(new SelectEvent(SelectEvent.Type.SelectCustomTexture, textureView.CustomTextureBean));
            }
        }
        else
        {
            // A click that hits no collider unselects everything.
            App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        }
    }
}
