/*
 * Reads a DXF file and turns each of its LWPOLYLINE entities into a Profile built from that
 * polyline's 2D points in the order they are stored. Any exception is logged together with the
 * file path, and null is returned in place of a list.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.LanreRel.House.SweepModel;
using UnityEngine;


namespace DXFReader
{
   public static class DXFConverter
    {
        /// <summary>
        /// 读取dxf中的多段线并转为截面
        /// </summary>
        public static List<Profile> Convert(string path)
        {
            List<Profile> profiles = new List<Profile>();

            try
            {
                DiskFile diskfile;
                DXFStructure dxfstructure;

                diskfile = new DiskFile(path);
                dxfstructure = new DXFStructure(diskfile);

                dxfstructure.Load();//加载dxf变成DXFstructure类

                List<LWPOLYLINE> lwpolylinelist = dxfstructure.ENTITIES.LWPOLYLINEList; // 获取LWPOLYLINE 
                for (int i = 0; i < lwpolylinelist.Count; i++)
                {
                    //获取当前dxf文件的类
                    Vector2[] pos = new Vector2[lwpolylinelist[i].P2D.Count];

                    for (int id = 0; id < pos.Length; id++)
                    {
                        // Only X and Y are taken, narrowed from double to float.
                        pos[id] = new Vector2((float)lwpolylinelist[i].P2D[id].X, (float)lwpolylinelist[i].P2D[id].Y);
                    }

                    profiles.Add(new Profile(pos));

                }

                diskfile.Dispose();

                return profiles;
            }
            catch (Exception e)
            {
                Debug.Log("Error:" + path);
                Debug.LogError(e.ToString());
                // Callers must tell null, meaning a failed read, from an empty list, meaning a
                // file with no LWPOLYLINE.
                return null;
            }

        }
    }
}
