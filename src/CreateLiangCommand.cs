/*
 * Builds a Liang object from the injected CreateLiangEvent: a new GameObject gets a
 * SunHouseLiangView that is given the SunHouseLiangBean and updates its model. Only then is the
 * object dispatched in an AddLiang2Root AddLiang2RootEvent.
 */
using Assets.Scripts.App.Core;
using SunHouse;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

public class CreateLiangCommand : BaseCommand
{
    [Inject]
	public CreateLiangEvent CreateLiangEvent;

	public CreateLiangCommand()
	{
	}

	public override void Execute()
	{
		base.Execute();
		SunHouseLiangBean bean = CreateLiangEvent.SunHouseLiangBean;
		Material mat = Resources.Load<Material>("Material/Liang");
		GameObject sunHouseLiang = new GameObject("梁");
		SunHouseLiangView view = sunHouseLiang.AddComponent<SunHouseLiangView>();
		view.SunHouseLiangBean = bean;
		view.UpdateModel();
		dispatcher.Dispatch(new AddLiang2RootEvent(AddLiang2RootEvent.Type.AddLiang2Root,sunHouseLiang));
	}
}
