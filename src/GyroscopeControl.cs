/*
 * Turns the object to follow the device gyroscope, easing toward the converted attitude each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 陀螺仪脚本
/// 使手机环幕视频随手机的移动动态显示内容
/// </summary>
public class GyroscopeControl : MonoBehaviour
{
    //过度帧数，让图像由一处缓慢过度到另一处
    private const float slerpFactor = 0.5f;
    
    void Start()
    {
        Input.gyro.enabled = true;
        // 0.05 seconds asks for 20 gyro updates per second.
        Input.gyro.updateInterval = 0.05f;
    }
  
    void Update()
    {
        if (Input.gyro.enabled)
        {
            // A factor of 0.5 moves halfway to the target each frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, ConvertRotation(Input.gyro.attitude), slerpFactor);
        }
    }

    /// <summary>
    /// 转换四元数
    /// </summary>
    /// <param name="q"></param>
    /// <returns></returns>
    private Quaternion ConvertRotation(Quaternion q)
    {
        // Negates x and y to flip handedness, then tilts 90° about X.
        return Quaternion.Euler(90f, 0f, 0f) * new Quaternion(-q.x, -q.y, q.z, q.w);
    }
}
