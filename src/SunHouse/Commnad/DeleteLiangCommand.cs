/*
 * Deletes one liang from the current sun house model inside one UndoTransaction scope and repairs
 * the planes that held it. What happens depends on how many planes contain the liang. With none or
 * more than two, it is simply removed from each plane and from the model. With one, it is taken
 * out of that plane; with two, the planes are merged into one. In every case ClearAloneVertex then
 * checks both endpoints.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using SunHouse.Event;
using System.Linq;

namespace SunHouse.Commnad
{
    public class DeleteLiangCommand : BaseCommand
    {
        [Inject]
        public DeleteEvent DeleteEvent;

        public override void Execute()
        {
            base.Execute();
            using (new UndoMethods.UndoTransaction("删除梁"))
            {
                SunHouseLiangBean bean = DeleteEvent.SunHouseLiangBean;
                var planes = App.Data.SunHouseData.CurSunHouse.FindPlaneByLiang(bean);
                if (planes.Count == 0 || planes.Count > 2)
                {
                    planes.ForEach(p => p.DelLiang(bean));
                    SunHouseBean.Cur().DelLiang(bean);
                    ClearAloneVertex(bean);
                }
                else
                {
                    UnityEngine.Debug.Log($"影响的面个数是：{planes.Count}");
                    // The liang is removed from the model before ClearAloneVertex tests its
                    // endpoints.
                    App.Data.SunHouseData.CurSunHouse.DelLiang(bean);
                    ClearAloneVertex(bean);
                    if (planes.Count == 1)
                    {
                        SunHousePlaneBean spbean = planes[0];
                        spbean.DelLiang(bean);
                        ClearAloneLiangs();
                    }
                    else
                    {
                        // Two planes share the deleted liang, so they are merged: planes {a,b,c,x}
                        // and {x,d,e,f} with x deleted give one plane {a,b,c,d,e,f}. Both old
                        // planes are deleted from the model.
                        SunHousePlaneBean planeBean = new SunHousePlaneBean();
                        planes.ForEach(ronghePlane =>
                        {
                            ronghePlane.SunHouseLiangBeans.ForEach(b =>
                            {
                                // The deleted beam and the other beams shared by both planes
                                // lie inside the merged plane, so they are left out.
                                if (b != bean && !planes.TrueForAll(p => p.SunHouseLiangBeans.Contains(b)))
                                {
                                    planeBean.SunHouseLiangBeans.Add(b);
                                }
                            });
                            App.Data.SunHouseData.CurSunHouse.DelPlane(ronghePlane);
                        });
                        UnityEngine.Debug.Log($"新plane的梁个数是：{planeBean.SunHouseLiangBeans.Count}");
                        // 合成后的面不是单一路径则不新增面
                        if (planeBean.IsSinglePath())
                        {
                            App.Data.SunHouseData.CurSunHouse.AddPlane(planeBean);
                        }
                        ClearAloneLiangs();
                    }
                }
            }
        }

        /// <summary>
        /// 根据梁删除单点顶点
        /// </summary>
        /// <param name="liang">Liang.</param>
        private void ClearAloneVertex(SunHouseLiangBean liang)
        {
            // 根据当前梁，清除孤立的顶点，执行删除梁操作的时候，关联的点需要删掉
            new SunHouseVertexBean[] { liang.Start, liang.End }.ToList().ForEach(vertex =>
            {
                // Each of the two endpoints is tested on its own with VertexIsAlone and deleted
                // only when it returns true.
                if (App.Data.SunHouseData.CurSunHouse.VertexIsAlone(vertex))
                {
                    App.Data.SunHouseData.CurSunHouse.DelVertex(vertex);
                }
            });
        }

        private void ClearAloneLiangs()
        {
        }
    }
}
