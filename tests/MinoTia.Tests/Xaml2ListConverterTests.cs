using System.Collections.Generic;
using Xunit;

namespace MinoTia.Tests
{
    /// <summary>
    /// The converter that reads a group box's DependsOn list from its XAML attribute.
    /// </summary>
    public class Xaml2ListConverterTests
    {
        [Fact]
        public void SplitsTheAttributeOnUnderscores()
        {
            var converter = new Xaml2ListConverter();

            Assert.True(converter.CanConvertFrom(typeof(string)));
            Assert.Equal(new List<string> { "GroupA", "GroupB" }, converter.ConvertFrom("GroupA_GroupB"));
        }
    }
}
