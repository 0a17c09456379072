/*
 * Rebuilds a flume's model from flumeBean. UpdateModel destroys the previous body, head and tail
 * objects and creates fresh empty ones under this view. It then fills only the body, sweeping
 * bean.XingCai along the bean's points with CsgModelUtil and passing true and bean.XC as the last
 * two arguments.
 */
using FairyGUI;
using SunHouse.Bean;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SunHouse.View
{
    public class FlumeView : BaseView, IDisposable
    {
        public FlumeBean flumeBean;
        public GameObject bodyModel;
        public GameObject headGBModel;
        public GameObject tailGBModel;
        public GameObject body1Model;
        public GameObject body2Model;
        public void Dispose()
        {
            UnityEngine.Object.DestroyObject(gameObject);
        }

        protected override GComponent GetUIInstance()
        {
            return null;
        }


        public void UpdateModel()
        {
            UnityEngine.Object.DestroyObject(bodyModel);
            UnityEngine.Object.DestroyObject(headGBModel);
            UnityEngine.Object.DestroyObject(tailGBModel);
            bodyModel = new GameObject("FlumeBody");
            // The head and tail objects are recreated and parented on every call, but nothing here
            // gives them geometry.
            headGBModel = new GameObject("FlumeHeadGB");
            tailGBModel = new GameObject("FlumeTailGB");
            bodyModel.transform.parent = transform;
            headGBModel.transform.parent = transform;
            tailGBModel.transform.parent = transform;
            var bean = flumeBean;
            Material material = Resources.Load<Material>("Material/Liang");
            List<Vector3> path = bean.GetPoint();
            List<Vector3> coordinate = bean.GetOutCoordinate();
            // The outer coordinate frame is fetched again for the call, and the material is loaded
            // from Resources on every rebuild.
            CsgModelUtil.CreateModel(path, bean.XingCai, bean.GetOutCoordinate(), material, bodyModel, true, bean.XC);
        }
    }
}
