namespace DXFReader
{
    /// <summary>
    /// DXF 数据源：逐个读出组码/值对，读完返回 null
    /// </summary>
    public interface ILoader
    {
        Property Next();
    }
}
