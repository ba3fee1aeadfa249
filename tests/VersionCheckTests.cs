using Xunit;

// J32: ConnectManager connects to the address of its setting, asks for the version, and shows the server's answer; at
// another address no server answers.
public class VersionCheckTests
{
    [Fact]
    public void ServerVersionShowsAsAGameMessageAtStart()
    {
        var output = StartProcess.Run(StartProcess.NewSaveFolder(), "run 10", "look", "run 400", "look");
        Assert.Contains("FishNet loopback: client connected (127.0.0.1:7770)", output);
        // IndexOf gives -1 when the message never shows, and other lines always precede it, so > 0
        // means it was shown.
        var shown = output.IndexOf("/ImportantObjects/UI Form Instances/GameMessage/Title (960.00, 540.00, 0.00) text \"版本 1.3.5\"");
        Assert.True(shown > 0, output);
        // Nothing after that line mentions the title, so by the look 400 frames later the message
        // is closed.
        Assert.DoesNotContain("GameMessage/Title", output.Substring(output.IndexOf("\n", shown))); // closed after its time
    }

    [Fact]
    public void NoServerAnswersAtAnotherAddress()
    {
        // Only the copied ConnectManager.json gets the other address; the game's own assets stay
        // unchanged.
        var assets = StartProcess.AssetsWith("Managers/ConnectManager.json", "\"IP\": \"127.0.0.1\"", "\"IP\": \"10.1.2.3\"");
        var output = StartProcess.RunWithAssets(assets, StartProcess.NewSaveFolder(), "run 10", "look");
        Assert.Contains("FishNet loopback: no server at 10.1.2.3:7770", output);
        Assert.DoesNotContain("版本 1.3.5", output);
    }
}
