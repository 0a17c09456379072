/*
 * Builds a CSG mesh GameObject by sweeping a cross-section, loaded from a file, along a list of
 * points. Both methods run the same steps: read the profile, generate brush polygons, give every
 * polygon one material, create the brush on a new CSGModelBase, auto-generate UVs and build. They
 * differ only in the brush generator they call.
 */
using System.Collections.Generic;
using Assets.Scripts.LanreRel.House;
using Assets.Scripts.LanreRel.House.SweepModel;
using Assets.Scripts.Utils;
using Sabresaurus.SabreCSG;
using UnityEngine;

namespace Assets.House.Scripts.Utils.CsgModel
{
    class CsgModelMgr
    {
        public CsgModelMgr()
        {
            
        }
        /// <summary>
        /// Uses GenerateLoopBrush for the polygons. In every other step it matches CreateModel. The
        /// path list is copied into an array for SweepPath.
        /// </summary>
        public static GameObject CreateLoopModel(List<Vector3> path,string filePath)
        {
            var crossSection = Profile.GetCrossSectionFromFile(filePath);
            var sweepPath = new SweepPath(path.ToArray());
            var polygons = SweepBrush.GenerateLoopBrush(crossSection, sweepPath);
            var material = Resources.Load<Material>("Material/Liang");
            // The material is set on each polygon before the polygons are handed to
            // CreateCustomBrush.
            for (int i = 0; i < polygons.Length; i++)
            {
                polygons[i].Material = material;
            }
            GameObject gameObject = new GameObject("shuicao");
            var csg = gameObject.AddComponent<CSGModelBase>();
            csg.CreateCustomBrush(polygons);
            // UVs are generated on the model before Build is called.
            UVUtil.AutoUV(csg);
            csg.Build(true,false);
            return gameObject;
        }
        /// <summary>
        /// Same as CreateLoopModel, except the polygons come from GenerateSweepBrush.
        /// </summary>
        public static GameObject CreateModel(List<Vector3> path,string filePath)
        {
            var crossSection = Profile.GetCrossSectionFromFile(filePath);
            var sweepPath = new SweepPath(path.ToArray());
            var polygons = SweepBrush.GenerateSweepBrush(crossSection, sweepPath);
            var material = Resources.Load<Material>("Material/Liang");
            for (int i = 0; i < polygons.Length; i++)
            {
                polygons[i].Material = material;
            }
            GameObject gameObject = new GameObject("shuicao");
            var csg = gameObject.AddComponent<CSGModelBase>();
            csg.CreateCustomBrush(polygons);
            UVUtil.AutoUV(csg);
            csg.Build(true,false);
            return gameObject;
        }
    }
}
