/*
 * Checks that AddProtocol packets decode back: the head gives the command code, and the body is
 * either the fields, each ended by &, or a single text unchanged.
 */
using System.Text;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void Packets_read_back_to_their_code_and_body()
    {
        byte[] fields = AddProtocol.IncodeCommand(1, "ann", "pw");
        Assert.Equal(1, AnalyzeProtocol.decodHeadBtyes(fields));
        Assert.Equal("ann&pw&", Encoding.UTF8.GetString(AnalyzeProtocol.decodContendBtyes(fields)));

        byte[] body = AddProtocol.IncodeCommand(3, "hello all");
        Assert.Equal(3, AnalyzeProtocol.decodHeadBtyes(body));
        Assert.Equal("hello all", Encoding.UTF8.GetString(AnalyzeProtocol.decodContendBtyes(body)));
    }
}
