/*
 * Query condition kinds stored in one byte: None is 0 and the rest follow in declaration order, up
 * to Skip as 10.
 */
namespace Zentanex.Unity.Communication.Client.DataClient
{
    /// <summary>
    /// 查询条件的类型（序列化为一个字节）
    /// </summary>
    public enum QueryType : byte
    {
        None,
        EqualsTo,
        NotEqualsTo,
        GreaterThan,
        GreaterThanOrEqualsTo,
        SmallerThan,
        SmallerThanOrEqualsTo,
        OrderBy,
        OrderByDesc,
        Take,
        Skip
    }
}
