/*
 * Replaces a line with DaduanCount equal pieces inside one UndoTransaction, so the whole split is
 * recorded together.
 */
using System.Collections.Generic;
using SunHouse.Bean;
using UndoMethods;

public class DaduanLineCommand : BaseCommand
{
	[Inject]
	public CanvasLineEvent CanvasLineEvent;

	public override void Execute()
	{
		base.Execute();
		using (new UndoTransaction("打断"))
		{
			CanvasLineBean line = this.CanvasLineEvent.CanvasLineBean;
			int daduanCount = this.CanvasLineEvent.DaduanCount;
			// The pieces are computed while the original line still exists, so GetOrCreateVertex
			// gives their outer ends the original's vertex objects. The original is deleted only
			// after the pieces are added.
			List<CanvasLineBean> lineBeans = line.Daduan(daduanCount);
			lineBeans.ForEach(delegate (CanvasLineBean newLine)
			{
				SunHouseBean.Cur().CanvasBean.AddLine(newLine);
			});
			SunHouseBean.Cur().CanvasBean.DelLine(line);
		}
	}
}
