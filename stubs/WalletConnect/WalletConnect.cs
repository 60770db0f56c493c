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
    static WalletConnect current; // the session that the phone wallet scans
    readonly TaskCompletionSource<string> approval = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

    public WalletConnect(string[] chains) { }

    /// <summary>A fresh pairing URI (random topic and key); completes after returning to the caller.</summary>
    public async Task<string> Initialize()
    {
        await Task.Yield();
        current = this;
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

    /// <summary>Completes with the account that approves this session.</summary>
    public Task<string> AwaitAuthentication() => approval.Task;

    /// <summary>The phone wallet approves the latest session for account.</summary>
    public static void Approve(string account) => current?.approval.TrySetResult(account);

    static string Hex(int bytes) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
}
