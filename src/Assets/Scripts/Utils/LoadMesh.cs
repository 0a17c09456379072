/*
 * Reads a Wavefront OBJ text file line by line, splits each line on single spaces and picks a
 * branch by the first token. A group line starts a new ObjectNode. Vertex, normal and
 * texture-coordinate lines are added both to the current node and to lists for the whole file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

namespace Assets.Scripts.Utils
{
    public class LoadMesh
    {
        public static void ReadFromFile(string fileName)
        {
            
            List<ObjectNode> m_ListObjNodes = new List<ObjectNode>();
            List<Vector3> m_ListVec3Point = new List<Vector3>();
            List<Vector3> m_ListVec3Normal = new List<Vector3>();
            List<Vector2> m_ListVec2UV = new List<Vector2>();
            FileStream fileStream = new FileStream(fileName, FileMode.Open);
            StreamReader sr = new StreamReader(fileStream, System.Text.Encoding.Default);
            // A node exists before any g line, so data above the first group goes into this
            // unnamed node.
            ObjectNode curNode = new ObjectNode();
            string strPerLine = string.Empty;
            while ((strPerLine = sr.ReadLine()) != null)
            {
                // Tokens must be separated by exactly one space, because a doubled space gives an
                // empty token that Convert.ToSingle cannot parse. An empty line gives one empty
                // token, matches no case and is skipped.
                string[] arrData = strPerLine.Split(' ');
                switch (arrData[0])
                {
                    case "g":
                        curNode = new ObjectNode();
                        // A g line with no name after it has no second token and throws here.
                        curNode.Name = arrData[1];
                        break;
                    case "v":
                        // Convert.ToSingle uses the current culture, so a value such as 1.5 parses
                        // as expected only where the decimal separator is a dot.
                        Vector3 beginV3 = new Vector3(
                            Convert.ToSingle(arrData[1]),
                            Convert.ToSingle(arrData[2]),
                            Convert.ToSingle(arrData[3]));
                        curNode.Vertices.Add(beginV3);
                        m_ListVec3Point.Add(beginV3);
                        break;
                    case "vn":
                        Vector3 normalV3 = new Vector3(
                            Convert.ToSingle(arrData[1]),
                            Convert.ToSingle(arrData[2]),
                            Convert.ToSingle(arrData[3]));
                        curNode.Normals.Add(normalV3);
                        m_ListVec3Normal.Add(normalV3);
                        break;
                    case "vt":
                        // Only u and v are read; an optional third texture coordinate is ignored.
                        Vector2 uvV2 = new Vector2(
                            Convert.ToSingle(arrData[1]),
                            Convert.ToSingle(arrData[2]));
                        curNode.UV.Add(uvV2);
                        m_ListVec2UV.Add(uvV2); 
                        break;
                    case "f":
                        break;
                }
            }
        }

        /// <summary>
        /// Takes the first three vertex references of a face line: f 1/1/1 2/2/2 3/3/3 gives 1/1/1,
        /// 2/2/2 and 3/3/3.
        /// </summary>
        static void CalFace(string[] arr)
        {
            var p1 = arr[1];
            var p2 = arr[2];
            var p3 = arr[3];
        }
    }
}
