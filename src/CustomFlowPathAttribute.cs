/*
 * Edits a selected custom flow path: Update stores the object and shows its name as the title, the
 * flip button reverses it and broadcasts an update event, and the delete button removes it from
 * the current house data.
 */
using DG.Tweening;
using Assets.Scripts.App.Core;
using FairyGUI;
using UnityEngine;
using SunHouse.Bean;
using Design;
using System;
using DestMath;

public class CustomFlowPathAttribute
{
    private AttributeView attributeView;

    /// <summary>
    /// Set by Update; both button handlers act on it without a null check, so Update must run
    /// first.
    /// </summary>
    private CustomFlowPathBean CustomFlowPathBean;
    public CustomFlowPathAttribute(AttributeView attributeView)
    {
        this.attributeView = attributeView;
        View()._btnDel.onClick.Add(OnDel);

        View()._btnFlip.onClick.Add(OnFlip);
    }
    UICustomFlowPathAttribute View()
    {
        return this.attributeView.View()._customFlowPath;
    }

    void OnFlip(EventContext context)
    {
        CustomFlowPathBean.Flip();
        App.Dispatch(new UpdateCustomFlowPathEvent(UpdateCustomFlowPathEvent.Type.UpdateCustomFlowPath,CustomFlowPathBean));
    }
    void OnDel(EventContext context)
    {
        SunHouseBean.Cur().DelCustomFlowPath(CustomFlowPathBean, true);
    }

    internal void Update(CustomFlowPathBean bean)
    {
        CustomFlowPathBean = bean;
        View()._attributeTitle.text = bean.GetName();
    }
}
