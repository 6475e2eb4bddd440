/*
 * Declares an empty class with no members or behaviour.
 */
namespace uCoreServices.RSA
{
    public class CryptoManager
    {
    }
}
