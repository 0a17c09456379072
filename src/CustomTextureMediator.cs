/*
 * Drives one custom texture view from context events and keeps its bean in sync. Update, remove,
 * rotation and select events act only when the event's bean is the view's own. Unselect-all clears
 * every instance, and move-end shifts any view whose bean is flagged Select, so that flag decides
 * which textures a drag moves.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using SunHouse.Event;

class CustomTextureMediator : BaseMediator {

	[Inject]
	public CustomTextureView CustomTextureView;

	public override void Initialize ()
	{
		base.Initialize ();


		AddContextListener<CustomTextureEvent>(CustomTextureEvent.Type.Update , OnUpdate);
		AddContextListener<CustomTextureEvent>(CustomTextureEvent.Type.Remove , OnRemove);

		AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll , OnUnselectAll);
		AddContextListener<SelectEvent>(SelectEvent.Type.SelectCustomTexture , OnSelect);

		AddContextListener<MoveEvent>(MoveEvent.Type.End , OnMoveEnd);
		AddContextListener<CustomTextureEvent>(CustomTextureEvent.Type.Rotation , OnRatation);
	}

	private void OnRatation (CustomTextureEvent obj)
	{
		if (obj.CustomTextureBean == CustomTextureView.CustomTextureBean) {
			// Turns about the view's own forward axis by obj.Angle degrees in world space, then
			// copies the resulting Euler angles to the bean.
			CustomTextureView.transform.Rotate (CustomTextureView.transform.forward , obj.Angle , Space.World);
			CustomTextureView.CustomTextureBean.SetRation (CustomTextureView.transform.rotation.eulerAngles);
		}
	}

	void OnMoveEnd (MoveEvent obj)
	{
		if (CustomTextureView.CustomTextureBean.Select) {
			//计算移动后的位置
			Vector3 deltaP = obj.Position - obj.Start;

			// For example, start (0,0,0), end (2,0,1) and the transform at (5,0,5) give a bean
			// position of (7,0,6); the transform itself is not moved here.
			CustomTextureView.CustomTextureBean.SetPosition( CustomTextureView.transform.position + deltaP);
		}
	}

	void OnSelect (SelectEvent obj)
	{
		if (obj.CustomTextureBean == CustomTextureView.CustomTextureBean) {
			CustomTextureView.CustomTextureBean.Select = true;
			CustomTextureView.Select (true);
		}
	}

	void OnUnselectAll (SelectEvent obj)
	{
		CustomTextureView.CustomTextureBean.Select = false;
		CustomTextureView.Select (false);
	}



    void OnUpdate (CustomTextureEvent obj)
    {
        if(obj.CustomTextureBean == CustomTextureView.CustomTextureBean)
        {
			CustomTextureView.UpdateModel ();
        }
    }

    void OnRemove(CustomTextureEvent obj)
    {
        if (obj.CustomTextureBean == CustomTextureView.CustomTextureBean) {
			CustomTextureView.CustomTextureBean.Select = false;
			CustomTextureView.Select (false);
			CustomTextureView.Dispose ();
        }
    }
}
