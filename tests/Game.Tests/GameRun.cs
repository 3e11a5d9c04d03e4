using System.Diagnostics;

/// <summary>
/// Runs the built game as the player does: a fresh process, a command script on standard input,
/// its own reply folder; returns what the game printed.
/// </summary>
static class GameRun
{
    static readonly string TestDir = AppContext.BaseDirectory;
    public static readonly string Root = Path.GetFullPath(Path.Combine(TestDir, "../../../../.."));

    /// <summary>The README start's reply folder.</summary>
    public static readonly string Server = Path.Combine(Root, "stubs/server");

    /// <summary>The README start to the main city: device language, version check, guest login, the chosen server.</summary>
    public const string ToCity = "wait 1\nsend Splash OnGetDeviceLanguageCodeComplete tw\nwait 3\nclick CreateUser/Visiterlogin\nwait 2\n"
        + "click UIManager/ChooseServer/Confirm\nwait 3\n";

    /// <summary>The reply folder of a test case, under tests/Game.Tests/data.</summary>
    public static string Data(string name) => Path.Combine(Root, "tests/Game.Tests/data", name);

    /// <summary>
    /// A reply folder made of the README start's (stubs/server) with a test case's own replies
    /// (tests/Game.Tests/data/NAME) laid over it: the case holds only the replies that differ.
    /// </summary>
    public static string Over(string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-" + name + "-" + Environment.ProcessId);
        foreach (string from in new[] { Server, Data(name) })
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(dir, Path.GetRelativePath(from, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to)!);
                File.Copy(f, to, true);
            }
        return dir;
    }

    public static string Run(string serverDir, string script, string settings = "")
    {
        string config = new DirectoryInfo(TestDir).Parent!.Name;
        var psi = new ProcessStartInfo("dotnet", $"\"{Path.Combine(Root, "bin", config, "net10.0", "Game.dll")}\" --server \"{serverDir}\" {settings}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Root,
        };
        using var p = Process.Start(psi)!;
        var err = p.StandardError.ReadToEndAsync();
        var output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
        p.StandardInput.Close();
        if (!p.WaitForExit(120_000)) { p.Kill(true); throw new TimeoutException(output.Result); }
        return output.Result + err.Result;
    }
}
