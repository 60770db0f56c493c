using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs a command script through the start's console in process and returns what it printed.</summary>
static class Session
{
    /// <summary>From the server menu, connected.</summary>
    public const string Menu = "load ConnectToMaster\nwait 0.1\n";
    /// <summary>In the official room's world.</summary>
    public const string World = Menu + "click CreateAndJoinRooms JoinOfficalRoom\nwait 0.2\n";
    /// <summary>A new device wallet, funded; then the built-in wallet's map check (and mint); then the server menu.</summary>
    public const string Signed = "wait 5\nclick ConnectWallet UseBuiltInWallet\nwait 3\n";

    public static string Run(string script, string dataPath = null) { return Run(dataPath, _ => script); }

    /// <summary>Each step gives the next commands from what has been printed so far.</summary>
    public static string Run(string dataPath, params Func<string, string>[] steps)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath ?? Directory.CreateTempSubdirectory().FullName);
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Host.Run(new Steps(steps, output)); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    class Steps : TextReader
    {
        readonly Func<string, string>[] steps;
        readonly StringWriter output;
        StringReader current = new StringReader("");
        int next;
        public Steps(Func<string, string>[] steps, StringWriter output) { this.steps = steps; this.output = output; }
        public override string ReadLine()
        {
            string line;
            while ((line = current.ReadLine()) == null && next < steps.Length) current = new StringReader(steps[next++](output.ToString()));
            return line;
        }
    }

    /// <summary>The values that `get` printed for a member, in order.</summary>
    public static string[] All(string output, string member)
    {
        return Regex.Matches(output, "^" + Regex.Escape(member) + " = (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.TrimEnd('\r')).ToArray();
    }

    /// <summary>The value that `get` printed last for a member.</summary>
    public static string Got(string output, string member) { return All(output, member).Last(); }

    /// <summary>A game total read from the chain, as the statistics board reads it, once it has held for two seconds
    /// (a send the game started may still be on its way when the run ends).</summary>
    public static BigInteger Total(string stat)
    {
        BigInteger Read() => Task.Run(() => new SmartContract(ContractManager.skaleAddress, ContractManager.skaleABI, null).Call<BigInteger>(stat)).Result;
        var total = Read();
        for (int i = 0; i < 10; i++)
        {
            Thread.Sleep(2000);
            var again = Read();
            if (again == total) break;
            total = again;
        }
        return total;
    }

    /// <summary>Walks up to an active key (six of the eight are on) and collects it.</summary>
    public static string CollectKey(string output)
    {
        var x = Regex.Match(output, @"^Key \((-?[\d.]+), ", RegexOptions.Multiline).Groups[1].Value;
        return $"goto {x} 1 25 0\nwait 0.1\nshow\nkey E\nwait 0.2\n";
    }
}
