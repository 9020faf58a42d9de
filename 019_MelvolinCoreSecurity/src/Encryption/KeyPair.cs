/*
 * Holds two key strings and an RSA bit length, all read-only after construction. Every constructor
 * chains to the parameterless one, so Length is 1024 unless the three-argument form is used. The
 * placeholder strings remain only when no keys are supplied.
 */
namespace Melvolin.Core.Security.Encryption
{
    public class KeyPair
    {
        #region Constructors
        public KeyPair()
        {
            Length = 1024;
            PrivateKey = "YOUR_PRIVATE_KEY";
            PublicKey = "YOUR_PUBLIC_KEY";
        }

        public KeyPair(string privateKey, string publicKey) : this()
        {
            // Assigned after the chained defaults, so the supplied keys replace the placeholders.
            this.PublicKey = publicKey;
            this.PrivateKey = privateKey;
        }

        public KeyPair(string privateKey, string publicKey, int length) : this(privateKey, publicKey)
        {
            Length = length;
        }
        #endregion

        #region Properties
        public string PrivateKey { get; private set; }

        public string PublicKey { get; private set; }

        public int Length { get; private set; }
        #endregion
    }
}
