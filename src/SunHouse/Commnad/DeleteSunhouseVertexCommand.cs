/*
 * Deletes a vertex of the current model. Each liang attached to it is removed by dispatching a
 * DelLiang DeleteEvent, one per frame starting at frame 1. A vertex with no attached liangs is
 * deleted directly.
 */
using System;
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

namespace SunHouse.Commnad
{
	public class DeleteSunhouseVertexCommand : BaseCommand
	{
		[Inject]
		public DeleteEvent DeleteEvent;

		public DeleteSunhouseVertexCommand()
		{
		}

		public override void Execute()
		{
			base.Execute();
			var bean = DeleteEvent.SunHouseVertexBean;
			var lines = App.Data.SunHouseData.CurSunHouse.FindLinagByVertex(bean);
			for (int i = 0; i < lines.Count; i++)
			{
				var item = lines[i];
				// 必须通过一次调用一次消息的方式，否则clone偶尔会出现点的数量不对
				App.Schedule.ScheduleByFrameOnce(i + 1, () =>
				{
					dispatcher.Dispatch(new DeleteEvent(DeleteEvent.Type.DelLiang, item));
				});
			}
			// 没有关联的直接删除ver
			if (lines.Count == 0)
			{
				SunHouseBean.Cur().DelVertex(DeleteEvent.SunHouseVertexBean);
			}
		}
	}
}
