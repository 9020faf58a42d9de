/*
 * Exposes one public static string, reachable anywhere through the class name.
 */
namespace Braradex.Security.Encryption
{
    public static class ConstantsKey
    {
        public static string PublicKey = "BRARADEX";
    }
}
