using System.Security.Cryptography;

/// <summary>
/// Random passwords from the cryptographic random number generator.
/// </summary>
public static class PasswordGenerator
{
    const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%^&*()-_=+";

    public static string GenerateRandomPassword(int length) => RandomNumberGenerator.GetString(Characters, length);
}
