/*
 * Moves the system cursor through the Win32 SetCursorPos call and swaps the Unity cursor between
 * two textures from Resources and the default one, always in software mode.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    class CursorUtil
    {
        [DllImport("user32.dll", EntryPoint = "SetCursorPos")]
        private static extern int SetCursorPosNative(int x, int y);

        public static int SetCursorPos(float x, float y)
        {
            // The casts truncate toward zero, so 10.9 becomes 10 and -0.5 becomes 0.
            return SetCursorPosNative((int)x, (int)y);
        }

        /// <summary>
        /// 普通墙的鼠标样式
        /// </summary>
        public static void SetNormalWall()
        {
            var texture = Resources.Load<Texture2D>("Image/pointNormal");
            // Integer division sets the hotspot at the texture's centre, rounded down: a 33 by 33
            // texture gives (16, 16).
            Cursor.SetCursor(texture, new Vector2(texture.width / 2, texture.height / 2), CursorMode.ForceSoftware);//设置鼠标 
        }

        /// <summary>
        /// 触碰到墙时的鼠标样式
        /// </summary>
        public static void SetHitWall()
        {
            var texture = Resources.Load<Texture2D>("Image/pointHit");
            Cursor.SetCursor(texture, new Vector2(texture.width / 2, texture.height / 2), CursorMode.ForceSoftware);
        }

        public static void Normal()
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
        }
    }
}
