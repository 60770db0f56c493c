// Addresses of the example token contracts on the local chain stand-in (stubs/chain).
public static class ExampleContracts
{
    public static string ERC20Contract = "0xCfEB869F69431e42cdB54A4F4f105C19C080A601";
    public static string ERC1155Contract = "0x254dffcd3277C0b1660F6d42EFbB754edaBAbC2B";
}
