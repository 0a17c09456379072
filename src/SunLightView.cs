using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds scene references for the sun light view; this class defines no behaviour.
/// </summary>
public class SunLightView : MonoBehaviour
{
    public Button closeBtn;//关闭按钮
    public Slider slider;//时间或纬度滑块
    public Text timeText;//时间
    public Text locationText;//位置
    public Hessburg.SunLight slight;//太阳组件
    public GameObject originLight;
    public GameObject example;//模型
    public GameObject star;//刻度原物体
    Vector3 position;  //模型位置
    Quaternion rotation;  //模型角度
}
