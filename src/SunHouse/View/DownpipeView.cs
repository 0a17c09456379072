/*
 * Rebuilds a downpipe's mesh from its DownpipeBean. UpdateModel destroys the previous body object,
 * creates a new one under this view, and sweeps the bean's profile along its path with
 * CsgModelUtil, using a material loaded from Resources.
 */
using FairyGUI;
using SunHouse.Bean;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SunHouse.View
{
    public class DownpipeView : BaseView, IDisposable
    {
        public GameObject bodyModel;
        #region Getter&Setter
        public DownpipeBean Bean { get; set; }
        #endregion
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

            if (bodyModel != null)
            {
                UnityEngine.Object.Destroy(bodyModel);
            }
            bodyModel = new GameObject("DownpipeBody");
            bodyModel.transform.parent = transform;
            var bean = Bean;
            Material material = Resources.Load<Material>("Material/Liang");
            // The static head and tail flags are switched off only around this build and set back
            // to true afterwards, so other callers still get caps; they are restored only if
            // CreateModel returns normally.
            CsgModelUtil.AddHead = false;
            CsgModelUtil.AddTail = false;
            List<Vector3> path = Bean.GetVector3Path();
            List<Vector3> profile = bean.Profile;
            List<Vector3> coordinate = bean.GetCoordinate();
            CsgModelUtil.CreateModel(path, profile, coordinate, material, bodyModel, false, 0);
            CsgModelUtil.AddHead = true;
            CsgModelUtil.AddTail = true;
        }
    }
}
