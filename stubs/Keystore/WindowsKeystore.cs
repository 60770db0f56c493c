// Stand-in for the OS credential store (Windows Credential Manager) that keeps the signer's password:
// a JSON map of key to string in a file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class WindowsKeystore
{
    static string FilePath => Path.Combine(Application.persistentDataPath, "windows-keystore.json");

    static Dictionary<string, string> Read() => File.Exists(FilePath)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
        : new Dictionary<string, string>();

    /// <summary>The string stored under key, or null if there is none.</summary>
    public static string GetStringFromKeystore(string key) => Read().TryGetValue(key, out var value) ? value : null;

    /// <summary>Stores value under key, replacing any earlier one.</summary>
    public static void SetStringInKeystore(string key, string value)
    {
        var entries = Read();
        entries[key] = value;
        File.WriteAllText(FilePath, JsonSerializer.Serialize(entries));
    }
}
