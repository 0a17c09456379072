/*
 * Abstract base for FairyGUI-backed view components. Subclasses supply the root GComponent through
 * GetUIInstance. Awake sizes that component to GRoot and keeps it sized. Show enables the
 * component and one frame later brings its UI to the front. Hide disables it and makes it
 * invisible, and Close disposes the UI and removes the component.
 */
using Assets.Scripts.App.Core;

using FairyGUI;
using Robotlegs.Bender.Platforms.Unity.Extensions.Mediation.Impl;
using UnityEngine;

public abstract class BaseView : EventView {
    private const string MaskName = "_defaultMaskName";

    protected virtual void Awake () {
        if (GetUIInstance () != null) {
            GetUIInstance ().SetSize (GRoot.inst.width, GRoot.inst.height);
            GetUIInstance ().AddRelation (GRoot.inst, RelationType.Size);
        }
    }

    /// <summary>
    /// 获取ui包里面的根组件
    /// </summary>
    /// <returns>The inner view.</returns>
    public GComponent GetInnerView () {
        return GetUIInstance ();
    }
    protected abstract GComponent GetUIInstance ();

    /// <summary>
    /// Override to return false so that UIManager's CloseAll and HideAll skip this view.
    /// </summary>
    public virtual bool CloseWhenCloseAll () {
        return true;
    }

    protected override void Start () {
        base.Start ();
    }

    //关闭窗口
    public virtual void CloseView () {
        if (GetUIInstance () != null) {
            GetUIInstance ().Dispose ();
        }
        // Destroys only this component, not the GameObject that hosts the other views.
        Destroy (this);
    }

    //隐藏窗口
    public virtual void HideView () {
        this.enabled = false;
        var parent = GetUIInstance();
        if (parent != null) {
            parent.visible = false;
        }
    }

    //显示窗口
    public virtual void ShowView () {
        this.enabled = true;

        var view = GetUIInstance ();
        // Deferred by one frame through App.Schedule, so App.Init must already have run. The view
        // is captured now, before the delay.
        App.Schedule.ScheduleByFrameOnce(1, () =>
            {
                if(view != null){
                    if(view.displayObject != null && view.displayObject.gameObject != null)
                    {
                        view.sortingOrder = view.displayObject.gameObject.transform.GetSiblingIndex();
                        // The front view is chosen by sibling order, and this moves it to the last
                        // place.
                        view.displayObject.gameObject.transform.SetAsLastSibling();
                        view.visible = true;
                    }
                }
                
            });
    }

    /// <summary>
    /// The mask's default alpha is 0.4.
    /// </summary>
    protected void AddMask (float a = 0.4f, bool clickMaskClose = false) {
        if (GetUIInstance () != null) {
            GGraph g = new GGraph ();
            g.name = MaskName;
            g.gameObjectName = MaskName;
            g.MakeFullScreen ();
            g.AddRelation (GRoot.inst, RelationType.Size);
            g.DrawRect (GRoot.inst.width, GRoot.inst.height, 0, new Color (0, 0, 0, a), new Color (0, 0, 0, a));
            // Inserted at child index 0 so the mask draws behind all of the view's own content.
            this.GetUIInstance ().AddChildAt (g, 0);

            if (clickMaskClose) {
                this.GetUIInstance ().onClick.Add (() => {
                    // Only clicks whose touch target is the mask itself hide the view. Clicks on
                    // the content are ignored.
                    if (GRoot.inst.touchTarget.name.Equals (MaskName)) {
                        HideView ();
                    }
                });
            }
        }
    }

}
