using System.Linq;
using Xunit;

public class ConversionTests
{
    [Fact]
    public void PercentNotation_GivesOneByteEachForHexPairsAndOtherCharacters()
    {
        送信データ作成.送信データ sSendData = new 送信データ作成.送信データ("AB%0d%0A%25");
        Assert.Equal(0, sSendData.intResult);
        Assert.Equal(new byte[] { 0x41, 0x42, 0x0D, 0x0A, 0x25 }, sSendData.byteSendData.Take(sSendData.intSendLength));
    }

    [Theory]
    [InlineData("AB%")]     // '%' at the end
    [InlineData("AB%4")]    // one digit at the end
    [InlineData("%G1")]     // first digit not hex
    [InlineData("%1g")]     // second digit not hex
    [InlineData("Aあ")]     // a character above U+00FF
    public void PercentNotation_FormatErrorGivesMinusOne(string strData)
    {
        Assert.Equal(-1, new CommonModules.ConvertPercentTo1Char(strData).intConvertLength);
    }
}
