/*
 * Shows a user-supplied texture on a CSG cube. UpdateModel fetches the texture by URL, and the
 * callback builds the model once, then applies the bean's position, rotation, scale and selection.
 * While the bean is selected, a left click that hits this view clears other selections, locks the
 * camera and starts a coroutine. Each frame until mouse-up, the coroutine drags the view within
 * its own facing plane and sends move-axis updates. On release it writes the final position back
 * to the bean and unlocks the camera.
 */
using Assets.Scripts.App.Core;
using Dest.Math;
using FairyGUI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SunHouse.Event;
using Sabresaurus.SabreCSG;
using System;

class CustomTextureView : BaseView,IDisposable
{
    public CustomTextureBean CustomTextureBean;

    Transform Target;
    const float MoveSpeedMultiplier = 1f;//调节移动速度

    GameObject _innerModel;
    public CustomTextureView()
    {

    }

    protected override GComponent GetUIInstance()
    {
        return null;
    }

    protected override void Start()
    {
        base.Start();
        Target = transform;
    }

    public void UpdateModel()
    {
        string url = CustomTextureBean.GetUrl();
        string savePath = PathManager.CustomTextureDir();

        // Placement happens in the callback, so nothing is positioned until the texture has been
        // delivered.
        ResouceUtil.Instance().LoadTextureByUrl(url, savePath, (texture) =>
        {
            LoadImageFromLocal(texture);
        });
    }


    private void LoadImageFromLocal(Texture texture)
    {
        // The model and material are built only on the first load; later calls keep the first
        // texture's material but still reapply transform, layer and selection.
        if (_innerModel == null)
        {
            string shaderPath = "SunHouse/CustomTexture";

            Material customTextureMat = new Material(Shader.Find(shaderPath));
            customTextureMat.name = shaderPath + "/" + texture.name;
            customTextureMat.SetTexture("_MainTex", texture);
            _innerModel = new GameObject("内部模型");
            _innerModel.transform.parent = transform;
            CSGModelBase csgModel = _innerModel.AddComponent<CSGModelBase>();
            // The brush is built at the local origin, and its on-screen extent comes from the
            // localScale applied below from the bean.
            csgModel.CreateBrush(Sabresaurus.SabreCSG.PrimitiveBrushType.Cube, Vector3.zero, new Vector3(), new Quaternion(), customTextureMat, Sabresaurus.SabreCSG.CSGMode.Add, null);
            csgModel.Build();
        }

        // Setting the layer lets code that filters by AppConstant.Layer.CustomTexture recognise
        // this view.
        this.gameObject.layer = Assets.Scripts.App.Core.AppConstant.Layer.CustomTexture;
        this.transform.position = CustomTextureBean.Position;
        this.transform.rotation = Quaternion.Euler(CustomTextureBean.Rotation);

        Debug.Log("设置贴图缩放" + CustomTextureBean.Scale);
        this.transform.localScale = CustomTextureBean.Scale;

        Select(CustomTextureBean.Select);
    }

    public void Select(bool v)
    {
        if (v)
        {
            // The move axis runs from the current position one unit along transform.forward.
            App.Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.UpdateMoveAxis, this.transform.position, this.transform.position + this.transform.forward, true));
        }
        else
        {
            App.Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.Visible, false));
        }
    }



    void Update()
    {
        //点击对应元素之后选中，并且开启平面移动下的平行移动
        if (Input.GetMouseButtonDown(0) && CustomTextureBean.Select && !FairyGUI.Stage.isTouchOnUI)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo))
            {
                // GetComponentInParent means a hit on any collider under this view, such as the
                // inner model, counts as a hit on the view.
                CustomTextureView customTextureView = hitInfo.collider.gameObject.GetComponentInParent<CustomTextureView>();

                if (customTextureView == this)
                {
                    // Clearing all selections before reselecting this bean leaves it as the only
                    // selected item.
                    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                    CustomTextureBean.Select = true;
                    Select(true);

                    // The camera stays locked until TranslateSelected finishes on mouse-up.
                    App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, true));
                    StartCoroutine(TranslateSelected());
                }
            }
        }


    }

    IEnumerator TranslateSelected()
    {
        Vector3 previousMousePosition = Vector3.zero;
        while (!Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The plane is rebuilt every frame through the current position with normal forward,
            // so dragging moves the texture only within its own plane.
            Dest.Math.Plane3 plane3 = new Plane3(Target.forward, Target.position);
            Ray3 ray3 = new Ray3(ray.origin, ray.direction);
            Ray3Plane3Intr info;
            bool find = Dest.Math.Intersection.FindRay3Plane3(ref ray3, ref plane3, out info);

            Vector3 mousePosition = info.Point;




            // A zero vector stands for no previous sample, so the first frame only records a
            // point. For example, hits at (1,0,0) and then (1.5,0,0) move the target 0.5 along x.
            // A hit exactly at the world origin is skipped in the same way.
            if (previousMousePosition != Vector3.zero && mousePosition != Vector3.zero)
            {
                Vector3 offset = (mousePosition - previousMousePosition);
                Target.position += offset;
                App.Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.UpdateMoveAxis, transform.position, transform.position + transform.forward, true));
            }

            previousMousePosition = mousePosition;
            yield return null;
        }
        // The bean is updated only once, after release, so during the drag it still holds the old
        // position.
        this.CustomTextureBean.SetPosition(transform.position);
        App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, false));
    }

    public void Dispose()
    {
        GameObject.DestroyObject(gameObject);
    }
}
