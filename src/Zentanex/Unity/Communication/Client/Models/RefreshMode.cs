/*
 * The enum is backed by a byte, so StoreWins is 0 and ClientWins is 1.
 */
namespace Zentanex.Unity.Communication.Client.Models
{
    /// <summary>
    /// 提交更改后以哪一方的数据为准
    /// </summary>
    public enum RefreshMode : byte
    {
        StoreWins,
        ClientWins
    }
}
