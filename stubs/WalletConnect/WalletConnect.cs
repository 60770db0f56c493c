// Stand-in for WalletConnect (the sign-in relay and the player's phone wallet): hands out a pairing
// URI and its QR code, and completes sign-in with the account that Approve (the start's `scan ACCOUNT`) gives.
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using QRCoder;
using UnityEngine;

public class WalletConnect
{
    const int PixelsPerModule = 8;
    static readonly object gate = new object();
    static TaskCompletionSource<string> waiting; // a pending AwaitAuthentication
    static string approved;                     // an approval that came before anyone waited

    public WalletConnect(string[] chains) { }

    /// <summary>A fresh pairing URI (random topic and key); completes after returning to the caller.</summary>
    public async Task<string> Initialize()
    {
        await Task.Yield();
        return $"wc:{Hex(32)}@2?relay-protocol=irn&symKey={Hex(32)}";
    }

    /// <summary>The URI's QR code: black modules on white, quiet zone included.</summary>
    public Task<Texture2D> GenerateQRCodeImage(string uri)
    {
        using var generator = new QRCodeGenerator();
        using var data = generator.CreateQrCode(uri, QRCodeGenerator.ECCLevel.Q);
        var matrix = data.ModuleMatrix;
        int size = matrix.Count * PixelsPerModule;
        var texture = new Texture2D(size, size);
        for (int y = 0; y < size; y++)
            for (int x = 0; x < size; x++)
                // Texture rows run bottom-up, matrix rows top-down.
                texture.SetPixel(x, size - 1 - y, matrix[y / PixelsPerModule][x / PixelsPerModule] ? Color.black : Color.white);
        texture.Apply();
        return Task.FromResult(texture);
    }

    /// <summary>Completes with the account of the next approval.</summary>
    public Task<string> AwaitAuthentication()
    {
        lock (gate)
        {
            if (approved == null)
                return (waiting ??= new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously)).Task;
            var account = approved;
            approved = null;
            return Task.FromResult(account);
        }
    }

    /// <summary>The phone wallet approves the session for account (any thread).</summary>
    public static void Approve(string account)
    {
        lock (gate)
        {
            if (waiting == null) { approved = account; return; }
            waiting.SetResult(account);
            waiting = null;
        }
    }

    static string Hex(int bytes) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
}
