using DXFReader;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>DXF group values are read through StringExtension: bad text reads as zero, never throws.</summary>
    public class DxfValueTests
    {
        [Fact]
        public void GroupValuesParseAndBadTextReadsAsZero()
        {
            Assert.Equal(12.5, "12.5".ToDouble());
            Assert.Equal(0, "abc".ToInt());
            Assert.Equal(0f, ((string)null).ToFloat());
        }
    }
}
