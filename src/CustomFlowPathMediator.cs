/*
 * Keeps one custom flow path view in step with context events: update and remove events carry a
 * bean, and only the view holding that same bean reacts, either rebuilding its model or disposing
 * itself.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class CustomFlowPathMediator : BaseMediator {

	[Inject]
	public CustomFlowPathView CustomFlowPathView;

	public CustomFlowPathMediator () { }

	public override void Initialize ()
	{
		base.Initialize ();
		AddContextListener<RemoveCustomFlowPathEvent> (RemoveCustomFlowPathEvent.Type.RemoveCustomFlowPath, OnRemove);
        AddContextListener<UpdateCustomFlowPathEvent> (UpdateCustomFlowPathEvent.Type.UpdateCustomFlowPath, UpdateModel);
    }

    void UpdateModel (UpdateCustomFlowPathEvent obj)
    {
        if (CustomFlowPathView.CustomFlowPathBean == obj.CustomFlowPathBean) {
            CustomFlowPathView.UpdateModel ();
        }
    }

    void OnRemove (RemoveCustomFlowPathEvent obj)
    {
		if(CustomFlowPathView.CustomFlowPathBean == obj.CustomFlowPathBean)
		{
			CustomFlowPathView.Dispose();
		}
	}
}
