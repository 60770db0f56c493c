using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs a command script through the start's console in process and returns what it printed.</summary>
static class Session
{
    /// <summary>From the server menu, connected.</summary>
    public const string Menu = "load ConnectToMaster\nwait 0.1\n";
    /// <summary>In the official room's world.</summary>
    public const string World = Menu + "click CreateAndJoinRooms JoinOfficalRoom\nwait 0.2\n";
    /// <summary>Device wallet funded and holding the map, then the server menu.</summary>
    public const string Signed = "wait 4\nclick ConnectWallet UseBuiltInWallet\nwait 3\n";

    public static string Run(string script, string dataPath = null)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath ?? Directory.CreateTempSubdirectory().FullName);
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Host.Run(new StringReader(script)); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
