using Xunit;

public class StartTests
{
    [Fact]
    public void SplashAsksTheDeviceForItsLanguage()
    {
        string output = GameRun.Run(GameRun.Data("start"), "wait 1");
        Assert.Contains("device: getPhoneInfo()", output);
        Assert.Contains("device: getDeviceLanguageCode()", output);
    }
}
