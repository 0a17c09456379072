using System.ComponentModel;

/// <summary>
/// Status of placing an order
/// </summary>
[System.Serializable]
public enum CCOrderStatus
{
    /// <summary>
    /// unknown
    /// </summary>
    [Description("未知")]
    None = 0,
    /// <summary>
    /// unsent
    /// </summary>
    [Description("未发送")]
    UnSend =1,
    /// <summary>
    /// sending
    /// </summary>
    [Description("发送中")]
    Sending =2,
    /// <summary>
    /// sent successfully
    /// </summary>
    [Description("发送成功")]
    SendSuccess =3,
    /// <summary>
    /// fail to send
    /// </summary>
    [Description("发送失败")]
    SendFail =4
}
