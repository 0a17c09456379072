/*
 * Generates texture coordinates for CSG model polygons in two ways. AutoFit stretches one texture
 * across each chosen face: the two entry overloads pair every polygon with its owning brush, then
 * the core overload measures the face's built fragments along its north and east directions and
 * maps that extent to 0..1. It writes the result to the source polygon, the built polygons and the
 * built mesh, then makes the brush recache. AutoUV instead projects every brush face onto its own
 * plane at a fixed world scale.
 */
using System.Collections.Generic;
using Sabresaurus.SabreCSG;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    class UVUtil
    {
        #region AutoFit
        public static void AutoFit(CSGModelBase csgModel)
        {
            Dictionary<Polygon, Brush> matchedBrushes = new Dictionary<Polygon, Brush>();
            List<Polygon> sourcePolygons = csgModel.GetAllSourcePolygons();
            for (int i = 0; i < sourcePolygons.Count; i++)
            {
                Polygon polygon = sourcePolygons[i];

                // The lookup is built first so the core overload can reach each polygon's brush
                // transform and later recache that brush; a polygon that appears twice as a key
                // makes Add throw.
                matchedBrushes.Add(polygon, csgModel.FindBrushFromPolygon(polygon));
            }

            AutoFit(sourcePolygons, csgModel, matchedBrushes);
        }

        /// <summary>
        /// Works like the model-wide overload but only on the caller's selection; the list is
        /// passed on as given, not copied.
        /// </summary>
        public static void AutoFit(CSGModelBase csgModel, List<Polygon> selectedSourcePolygons)
        {
            Dictionary<Polygon, Brush> matchedBrushes = new Dictionary<Polygon, Brush>();
            List<Polygon> sourcePolygons = selectedSourcePolygons;
            for (int i = 0; i < sourcePolygons.Count; i++)
            {
                Polygon polygon = sourcePolygons[i];

                matchedBrushes.Add(polygon, csgModel.FindBrushFromPolygon(polygon));
            }

            AutoFit(sourcePolygons, csgModel, matchedBrushes);
        }


        /// <summary>
        /// Every polygon in the list must be a key in matchedBrushes or the indexer throws;
        /// polygons without a valid, built visual entry are skipped.
        /// </summary>
        public static void AutoFit(List<Polygon> selectedSourcePolygons, CSGModelBase csgModel, Dictionary<Polygon, Brush> matchedBrushes)
        {
            for (int j = 0; j < selectedSourcePolygons.Count; j++)
            {
                Polygon polygon = selectedSourcePolygons[j];

                PolygonEntry polygonEntry = csgModel.GetVisualPolygonEntry(polygon.UniqueIndex);
                if (PolygonEntry.IsValidAndBuilt(polygonEntry))
                {
                    Brush brush = matchedBrushes[polygon];
                    Transform brushTransform = brush.transform;

                    UVOrientation uvOrientation = SurfaceUtility.GetNorthEastVectors(polygon, brushTransform);
                    Vector3 northVectorWorld = uvOrientation.NorthVector;
                    Vector3 eastVectorWorld = uvOrientation.EastVector;

                    // Compute the bounds in world space, so that we can compute a working U and V
                    Vector3 centerPoint = polygon.GetCenterPoint();
                    // The source polygon's world-space center is the origin for all projections;
                    // because the same offset shifts every projection, its exact position cancels
                    // out of the 0..1 fit.
                    Vector3 worldCenter = brushTransform.TransformPoint(centerPoint);

                    // The bounds come from the built fragments sharing this polygon's index, not
                    // from the source polygon, and reading element 0 requires at least one
                    // fragment with at least one vertex.
                    Polygon[] builtPolygons = csgModel.BuiltPolygonsByIndex(polygon.UniqueIndex);

                    Vertex minNorthVertex = builtPolygons[0].Vertices[0];
                    Vertex maxNorthVertex = builtPolygons[0].Vertices[0];
                    Vertex minEastVertex = builtPolygons[0].Vertices[0];
                    Vertex maxEastVertex = builtPolygons[0].Vertices[0];

                    // Step 1, find the bounding box
                    for (int k = 0; k < builtPolygons.Length; k++)
                    {
                        for (int i = 0; i < builtPolygons[k].Vertices.Length; i++)
                        {
                            var checkVertex = builtPolygons[k].Vertices[i];

                            // Despite the names, this keeps whichever vertex lies furthest along
                            // +north, so minNorthVertex ends as the highest vertex; the test
                            // against -north below leaves maxNorthVertex as the lowest, and the
                            // east pair works the same way.
                            float minValueAlongMin = Vector3.Dot(minNorthVertex.Position - worldCenter, northVectorWorld);
                            float valueAlongCheck = Vector3.Dot(checkVertex.Position - worldCenter, northVectorWorld);
                            if (valueAlongCheck > minValueAlongMin)
                            {
                                minNorthVertex = checkVertex;
                            }

                            float maxValueAlongMax = Vector3.Dot(maxNorthVertex.Position - worldCenter, -northVectorWorld);
                            valueAlongCheck = Vector3.Dot(checkVertex.Position - worldCenter, -northVectorWorld);
                            if (valueAlongCheck > maxValueAlongMax)
                            {
                                maxNorthVertex = checkVertex;
                            }


                            float minValueAlongRight = Vector3.Dot(minEastVertex.Position - worldCenter, eastVectorWorld);
                            float valueAlongCheckRight = Vector3.Dot(checkVertex.Position - worldCenter, eastVectorWorld);
                            if (valueAlongCheckRight > minValueAlongRight)
                            {
                                minEastVertex = checkVertex;
                            }

                            float maxValueAlongRight = Vector3.Dot(maxEastVertex.Position - worldCenter, -eastVectorWorld);
                            valueAlongCheckRight = Vector3.Dot(checkVertex.Position - worldCenter, -eastVectorWorld);
                            if (valueAlongCheckRight > maxValueAlongRight)
                            {
                                maxEastVertex = checkVertex;
                            }
                        }
                    }

                    // Step 2, compute UVs
                    float northMin = Vector3.Dot(minNorthVertex.Position - worldCenter, northVectorWorld);
                    float northMax = Vector3.Dot(maxNorthVertex.Position - worldCenter, northVectorWorld);

                    float eastMin = Vector3.Dot(minEastVertex.Position - worldCenter, eastVectorWorld);
                    float eastMax = Vector3.Dot(maxEastVertex.Position - worldCenter, eastVectorWorld);

                    for (int k = 0; k < polygon.Vertices.Length; k++)
                    {
                        // Source polygon positions are brush-local, so they are moved to world
                        // space before projecting; nothing is clamped, so points outside the
                        // fragments' bounds get UVs beyond 0..1.
                        Vector3 vertexPosition = polygon.Vertices[k].Position;
                        Vector3 worldPosition = brushTransform.TransformPoint(vertexPosition);

                        float valueAlongNorth = Vector3.Dot(worldPosition - worldCenter, northVectorWorld);
                        float valueAlongEast = Vector3.Dot(worldPosition - worldCenter, eastVectorWorld);

                        // Since the Min values hold the largest projections and the Max values the
                        // smallest, each inverse lerp runs from smallest to largest. Example: east
                        // projections from -2 to 2 give eastMax -2 and eastMin 2, so a vertex at 1
                        // gets U = (1 - (-2)) / 4 = 0.75.
                        Vector2 uv = new Vector2(MathHelper.InverseLerpNoClamp(eastMax, eastMin, valueAlongEast), MathHelper.InverseLerpNoClamp(northMax, northMin, valueAlongNorth));
                        polygon.Vertices[k].UV = uv;
                    }

                    for (int k = 0; k < builtPolygons.Length; k++)
                    {
                        Polygon poly = builtPolygons[k];
                        for (int i = 0; i < poly.Vertices.Length; i++)
                        {
                            // Built polygon positions are projected directly, without the brush
                            // transform, so they are treated as world space, like the bounds taken
                            // from them.
                            Vector3 vertexPosition = poly.Vertices[i].Position;
                            float valueAlongNorth = Vector3.Dot(vertexPosition - worldCenter, northVectorWorld);
                            float valueAlongEast = Vector3.Dot(vertexPosition - worldCenter, eastVectorWorld);

                            Vector2 uv = new Vector2(MathHelper.InverseLerpNoClamp(eastMax, eastMin, valueAlongEast), MathHelper.InverseLerpNoClamp(northMax, northMin, valueAlongNorth));

                            poly.Vertices[i].UV = uv;
                        }
                    }

                    // Unity's Mesh.vertices and Mesh.uv getters return copies, so the edited UV
                    // array must be assigned back to the mesh afterwards.
                    Vector3[] meshVertices = polygonEntry.BuiltMesh.vertices;
                    Vector2[] meshUVs = polygonEntry.BuiltMesh.uv;
                    Vector2[] polygonUVs = polygonEntry.UV;

                    for (int i = 0; i < polygonEntry.Positions.Length; i++)
                    {
                        // This entry's vertices occupy a contiguous run of the shared built mesh
                        // starting at BuiltVertexOffset, so index i in the entry matches offset
                        // plus i in the mesh.
                        Vector3 worldPosition = meshVertices[polygonEntry.BuiltVertexOffset + i];

                        float valueAlongNorth = Vector3.Dot(worldPosition - worldCenter, northVectorWorld);
                        float valueAlongEast = Vector3.Dot(worldPosition - worldCenter, eastVectorWorld);

                        Vector2 uv = new Vector2(MathHelper.InverseLerpNoClamp(eastMax, eastMin, valueAlongEast), MathHelper.InverseLerpNoClamp(northMax, northMin, valueAlongNorth));
                        polygonUVs[i] = uv;
                        meshUVs[polygonEntry.BuiltVertexOffset + i] = uv;
                    }

                    // Writing both arrays back puts the new UVs onto the entry and onto the
                    // rendered mesh.
                    polygonEntry.UV = polygonUVs;
                    polygonEntry.BuiltMesh.uv = meshUVs;

                    // Force the brush to cache again, so the save is updated with the correct UVs
                    brush.RecachePolygons(false);
                }
            }
        }
        #endregion

        #region AutoUV

        /// <summary>
        /// Only the brushes' polygon vertices are written here; built meshes and visual entries are
        /// left as they are.
        /// </summary>
        public static void AutoUV(CSGModelBase csg)
        {
            for (int i = 0; i < csg.GetBrushes().Count; i++)
            {
                Brush brush = csg.GetBrushes()[i];
                foreach (Polygon polygon in brush.GetPolygons())
                {
                    Transform trans = brush.transform;
                    // The plane normal is brush-local, so it is turned into world space to match
                    // the world-space vertex positions.
                    Vector3 normal = polygon.Plane.normal;
                    normal = trans.TransformDirection(normal);
                    // LookRotation maps +Z onto the direction opposite the face normal, so its
                    // inverse carries the face plane onto the XY plane, and keeping only X and Y
                    // in a Vector2 gives planar coordinates.
                    Quaternion rotation = Quaternion.LookRotation(-normal);
                    Quaternion rotationRev = Quaternion.Inverse(rotation);

                    for (int i1 = 0; i1 < polygon.Vertices.Length; i1++)
                    {
                        Vector3 localPosition = polygon.Vertices[i1].Position;
                        // Example: on a face whose world normal is (0,0,-1) the rotation is
                        // identity, so a vertex at world (4,2,0) gets UV (2,1) and the texture
                        // repeats every two world units.
                        Vector3 position = trans.TransformPoint(localPosition);

                        //подгонка значений UV под единый масштаб для всех фигур
                        Vector2 uv = rotationRev * position * 0.5f;
                        polygon.Vertices[i1].UV = uv;
                    }
                }
            }
        }
        #endregion

    }

}
