/*
 * Declares a value type nested in the partial FrameCAS class that groups four 2D points, an outer
 * left/right pair and an inner left/right pair, and fills them all through one constructor.
 */
using FairyGUI;
using UnityEngine;
using Assets.Scripts.Comm;
using UnityEngine.SceneManagement;
using System.IO.Compression;
using Vectrosity;
using DG.Tweening;
using Assets.Scripts.Interface;


/// <summary>
/// 拱窗
/// </summary>
namespace Assets.Scripts.Comm
{
    public partial class FrameCAS : Frame
    {
        public struct AnyBarStruct
        {
            public Vector2 outLeftPt, outRightPt, inLeftPt, inRightPt;
            /// <summary>
            /// Arguments are taken in field order, outer pair first and then inner pair, so
            /// swapping them silently mixes up outer and inner points.
            /// </summary>
            public AnyBarStruct(Vector2 _outLeftPt, Vector2 _outRightPt, Vector2 _inLeftPt, Vector2 _inRightPt)
            {
                outLeftPt = _outLeftPt;
                outRightPt = _outRightPt;
                inLeftPt = _inLeftPt;
                inRightPt = _inRightPt;
            }
        }
    }
}
