/*
 * Loads a 2D cross-section from a saved shape file, sweeps it along a fixed three-point path with
 * SweepBrush, and hands the resulting polygons to a CSG model component, which is built at
 * start-up. The two static helpers are separate from that flow: one computes corners of a regular
 * polygon and the other computes points on a cubic Bezier curve.
 */
using Sabresaurus.SabreCSG;
using Assets.Scripts.Utils;
using UnityEngine;
using Assets.Scripts.LanreRel.House.SweepModel;
using Assets.Scripts.Extensions;
using System.Collections.Generic;
using System.IO;
using Sabresaurus.SabreCSG.ShapeEditor;

namespace Assets.Scripts.LanreRel.House.SweepModel
{
    public class Demo : MonoBehaviour
    {
        private void Start()
        {
            var shape = GetCrossSectionFromFile("C:/Users/Administrator/Documents/Tencent Files/10000001/FileRecv/shuicao1.sabre2d");
            for (int i = 0; i < shape.Positions.Length; i++)
            {
            }

            var side = 5;
            var r = 10f;

            // The profile is carried from the origin through (10,0,5) to (20,0,-7), so the sweep
            // bends once, at the middle point, in the XZ plane.
            var positions = new UnityEngine.Vector3[]
            {
                new UnityEngine.Vector3(0, 0, 0),
                new UnityEngine.Vector3(10, 0, 5),
                new UnityEngine.Vector3(20, 0, -7),
            };
            var sweepPath = new SweepPath(positions);
            var polygons = SweepBrush.GenerateSweepBrush(shape, sweepPath);
            // The model component is added to this same GameObject. Build is called only after the
            // brush, its UVs and the child object are in place.
            var csgModel = gameObject.AddComponent<CSGModelBase>();
            GameObject go = new GameObject("2D Shape Editor");
            csgModel.CreateCustomBrush(polygons);
            UVUtil.AutoUV(csgModel);
            go.transform.SetParent(csgModel.transform);

            csgModel.Build(false, false);
        }

        /// <summary>
        /// Reads the whole file as JSON and uses only the first shape. Each segment position
        /// becomes one profile point with y negated and both axes divided by 50, so (100, 50)
        /// becomes (2, -1). An empty shape collection makes the index throw.
        /// </summary>
        public static Profile GetCrossSectionFromFile(string path)
        {
            string shapeStr = File.ReadAllText(path);

            Project project = JsonUtility.FromJson<Project>(shapeStr);
            Shape shape = project.shapes[0];
            List<Vector2> positions = new List<Vector2>();
            foreach (var segment in shape.segments)
            {
                positions.Add(
                    new Vector2(segment.position.x, -segment.position.y) / 50
                    );
            }
            return new Profile(positions.ToArray());
        }


        /// <summary>
        /// Writes corner i of a regular polygon with side corners on a circle of radius r, starting
        /// at angle zero. For side 4, r 10 and i 1 the angle is π/2 and the point is (0, 10).
        /// </summary>
        private static void NewMethod(int side, float r, Vector2[] vector2s, int i)
        {
            vector2s[i] = new Vector2(
                Mathf.Cos(i * 2 * Mathf.PI / side) * r,
                Mathf.Sin(i * 2 * Mathf.PI / side) * r
            );
        }

        /**
        time: the time on the curve, within (0,1).
        startPosition , endPosition , startTangent , endTangent : Cubic Bezier curve parameters.
    */
        public Vector3 GetPointOnCubicCurve(float time, Vector3 startPosition, Vector3 endPosition, Vector3 startTangent, Vector3 endTangent)
        {
            // Uses the cubic Bernstein form with startTangent and endTangent as the inner control
            // points. t = 0 gives startPosition, t = 1 gives endPosition, and t = 0.5 weights the
            // four points 0.125, 0.375, 0.375 and 0.125.
            float t = time;
            float oneMinusT = 1 - time;
            float tSquared = time * time;
            float oneMinusTSquared = oneMinusT * oneMinusT;
            float oneMinusTCubed = oneMinusTSquared * oneMinusT;
            float tCubed = tSquared * time;
            Vector3 curveXyz = oneMinusTCubed * startPosition + 3f * oneMinusTSquared * t * startTangent + 3f * oneMinusT * tSquared * endTangent + tCubed * endPosition;
            return curveXyz;
        }
    }
}
