/*
 * Static helpers for one view type. They look up the GameObject named "Stage" on each access and
 * treat its components as views. Each method acts on the first component of that type it finds,
 * and CloseAll and HideAll act on every BaseView there.
 */
using Assets.Scripts.App.Core;
using UnityEngine;

namespace Assets.Scripts.App.Core
{
class UIManager<TViewT> where TViewT : BaseView {
    const string Stage = "Stage";

    public static GameObject Root { get { return GameObject.Find (Stage); } }

    public static TViewT GetView () {
        return Root.GetComponent<TViewT> ();
    }
    public static TViewT ShowView () {
        var client = Root.GetComponent<TViewT> ();
        if (null != client) {
            client.ShowView ();
        } else {
            // A newly added view is not passed through ShowView. Its own Awake and Start are what
            // set it up.
            client = Root.AddComponent<TViewT> ();
        }
        return client;
    }

    public static void HideView () {
        var client = Root.GetComponent<TViewT> ();
        // Does nothing when the view is absent or has no FairyGUI root.
        if (null != client && null != client.GetInnerView ()) {
            client.HideView ();
        }
    }

    public static void CloseView () {
        var client = Root.GetComponent<TViewT> ();
        if (null != client && null != client.GetInnerView ()) {
            client.CloseView ();
        }
    }

    public static void CloseAll () {
        var views = Root.GetComponents<BaseView>();
        foreach (var item in views)
        {
            // Views that return false from CloseWhenCloseAll are skipped, both here and in
            // HideAll.
            if(!item.CloseWhenCloseAll()){
                continue;
            }
            item.CloseView();
        }
    }

    public static void HideAll () {
        var views = Root.GetComponents<BaseView>();
        UnityEngine.Debug.Log("CloseView count "+ views.Length);
        foreach (var item in views)
        {
            if(!item.CloseWhenCloseAll()){
                continue;
            }
            item.HideView();
        }
    }
}
}
