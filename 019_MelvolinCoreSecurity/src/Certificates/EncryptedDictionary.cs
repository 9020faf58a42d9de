/*
 * Token dictionaries that turn themselves into an encrypted string and rebuild themselves from
 * one, using Encryptor.Current for both directions. EncryptedDictionary encrypts its ToString
 * text, and ReadCertificate reverses this by decrypting and parsing. The round trip works only if
 * Parse accepts what ToString writes and both sides use the same configured encryptor and keys.
 * The two subclasses add one or three named entries when constructed with values, and copy those
 * entries back into their properties after a read.
 */
using Melvolin.Core.Security.Encryption;
using Melvolin.Core.Extensions;

namespace Melvolin.Core.Security.Certificates
{
    public class EncryptedDictionary: TokenDictionary, ICertificate, ICertificateReader
    {
        public EncryptedDictionary()
            :base()
        {
        }

        public virtual string GetCertificate()
        {
            string tokenText = this.ToString();

            return Encryptor.Current.Encrypt(tokenText);
        }

        public virtual void ReadCertificate(string certificate)
        {
            // Entries from earlier content are removed first, so a read replaces the dictionary's
            // contents rather than merging into them.
            this.Clear();

            string tokenText = Encryptor.Current.Decrypt(certificate);

            this.Parse(tokenText);
        }
    }

    public class UniqueKeyCertificate : EncryptedDictionary
    {
        public string Parameter { get; internal set; }
        /// <summary>
        /// The constructor's Add runs after field initializers, so the entry is always stored under
        /// "param". Changing ParamKey later does not re-key that entry. It only changes the key
        /// ReadCertificate looks up.
        /// </summary>
        private string paramKey = "param";        

        public UniqueKeyCertificate()
        { 
        }

        public string ParamKey
        {
            get { return paramKey; }
            set { paramKey = value; }
        }
        public UniqueKeyCertificate(string parameter):base()
        {
            Parameter = parameter;
            this.Add(paramKey, parameter);
        }

        public override void ReadCertificate(string certificate)
        {
            base.ReadCertificate(certificate);
            // Runs after the base read so the property reflects the freshly parsed entries, not
            // the values given at construction.
            this.Parameter = this[paramKey];
        }
    }

    public class CompositeKeyCertificate : EncryptedDictionary
    {
        private const string param1Key = "param1";
        private const string param2Key = "param2";
        private const string param3Key = "param3";

        public string Param1 { get; internal set; }
        public string Param2 { get; internal set; }
        public string Param3 { get; internal set; }

        public CompositeKeyCertificate()
        {
        }

        public CompositeKeyCertificate(string param1, string param2, string param3)
            : base()
        {
            Param1 = param1;
            Param2 = param2;
            Param3 = param3;

            this.Add(param1Key, param1);
            this.Add(param2Key, param2);
            this.Add(param3Key, param3);
        }

        public override void ReadCertificate(string certificate)
        {
            base.ReadCertificate(certificate);
            // The three fixed keys must match the ones used by the constructor's Add calls, or
            // values written by one instance are not found by another.
            this.Param1 = this[param1Key];
            this.Param2 = this[param2Key];
            this.Param3 = this[param3Key];
        }
    }
}
