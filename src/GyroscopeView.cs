/*
 * Holds inspector references for the gyroscope screen; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 陀螺仪界面
/// </summary>
public class GyroscopeView : MonoBehaviour
{

    public JoyStick Joy;
    public Button CloseButton;
    public Transform camera;
    public Button Reset;
    public GyroscopeControl control;

    void Start()
    {
    }

    void Update()
    {

    }
}
