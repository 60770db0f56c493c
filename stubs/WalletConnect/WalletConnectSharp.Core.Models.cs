// Stand-in for the WalletConnectSharp package's WalletConnectSharp.Core.Models namespace: the game only
// imports it, and a namespace holding an internal type is enough for that `using` to compile.
namespace WalletConnectSharp.Core.Models
{
    internal static class NamespaceAnchor { }
}
