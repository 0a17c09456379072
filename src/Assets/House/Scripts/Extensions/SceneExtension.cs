/*
 * Extension that shows or hides a whole scene by setting the active flag on each root object;
 * children follow their root's state.
 */
using UnityEngine.SceneManagement;

namespace Assets.House.Scripts.Extensions
{
    /// <summary>
    /// 场景的扩展
    /// </summary>
    public static class SceneExtension
    {
        /// <summary>
        /// 显示或隐藏场景中所有根物体（打开窗户编辑场景时隐藏阳光房场景，返回时再显示）
        /// </summary>
        public static void SetActivity(this Scene scene, bool activity)
        {
            foreach (var root in scene.GetRootGameObjects())
            {
                root.SetActive(activity);
            }
        }
    }
}
