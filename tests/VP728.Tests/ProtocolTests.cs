using SydaLia.Protocols;
using Xunit;

namespace VP728.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void Smoke()
        {
            var file = new ProtocolXmlFile { ProtocolName = "T" };
            file.Commands.Add(new ProtocolXmlFile.Command { Id = "A", Get = { Request = "Y 1 1", Response = "Z 1 1" } });
            Assert.Equal("Y 1 1", new ProtocolXmlParser(file).GetCommand("A", true, true));
        }
    }
}
