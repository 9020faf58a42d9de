/*
 * Token keeps all of its certificate data (issuer, key, creation ticks and lifetime minutes) as
 * strings in one TokenDictionary, and the typed properties read and write those strings. The
 * parameterless constructor seeds defaults: undefined issuer, the current time, one minute and a
 * new GUID key. The other constructors then load decrypted or copied claims into the same
 * dictionary. ToCertificate joins the claims with ";" and encrypts them through Encryptor.Current,
 * which the string constructor decrypts. IsExpired compares the minutes elapsed since CreationDate
 * with MinBeforeExpiration, and ValidateTimeSpan turns expiry into an exception.
 */
using System;
using Melvolin.Core.Security.Encryption;
using Melvolin.Core.Extensions;
using Melvolin.Core.BindExtensions;

namespace Melvolin.Core.Security.Certificates
{
    public interface IToken
    {
        string Issuer { get; }
        string Name { get; }
        string TokenKey { get; }
        ReadOnlyDictionary<string,string> Claims { get; }

        string ToCertificate();

        DateTime CreationDate { get; }
        int MinBeforeExpiration { get; set; }

        bool IsExpired();
        void ValidateTimeSpan();
    }

    public class Token : Bindable, IToken
    {
        public const string ISSUER_UNDEFINED = "undefined";
               
        public Token()
        {
            // Must come first, because each property setter below writes into this dictionary.
            SourceClaims = new TokenDictionary();

            Issuer = ISSUER_UNDEFINED;
            CreationDate = DateTime.Now;
            MinBeforeExpiration = 1;
            TokenKey = Guid.NewGuid().ToString();
        }

        public Token(string certificateData)
            : this()
        {
            // The chained constructor has already stored the defaults, so parsing writes into a
            // dictionary that holds them.
            string data = Encryptor.Current.Decrypt(certificateData);

            SourceClaims.Parse(data);
        }

        public Token(ReadOnlyDictionary<string, string> claims)
            : this()
        {
            SourceClaims.CopyFrom(claims);
        }

        public string TokenKey
        {
            get
            {
                return SourceClaims[SecurityClaims.TOKEN_KEY];
            }
            set
            {
                SourceClaims[SecurityClaims.TOKEN_KEY] = value;
            }
        }

        protected TokenDictionary SourceClaims { get; private set; }

        private ReadOnlyDictionary<string, string> claims;
        public ReadOnlyDictionary<string, string> Claims
        {
            get
            {
                // The wrapper is built once on first read and the same instance is returned on
                // every later call.
                if (claims == null)
                    claims = new ReadOnlyDictionary<string, string>(SourceClaims);

                return claims;
            }
        }

        public string Issuer
        {
            get
            {
                return SourceClaims[SecurityClaims.ISSUER];
            }
            set
            {
                SourceClaims[SecurityClaims.ISSUER] = value;
            }
        }

        /// <summary>
        /// Kept in a plain field rather than in the claims, so it is not part of ToCertificate
        /// output and is not restored from a certificate.
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ToCertificate()
        {
            string claimString = SourceClaims.ToTokenString(";");

            return Encryptor.Current.Encrypt(claimString);
        }

        public DateTime CreationDate
        {
            get
            {
                long ticks;
                // Missing, non-numeric or out-of-range ticks fall back to the current time. The
                // range check keeps new DateTime from throwing. Such a token looks just created,
                // so IsExpired returns false for it.
                if (!Int64.TryParse(SourceClaims[SecurityClaims.CREATION_DATE], out ticks)
                    || ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
                    return DateTime.Now;

                return new DateTime(ticks);
            }
            private set
            {
                SourceClaims[SecurityClaims.CREATION_DATE] = value.Ticks.ToString();
            }
        }

        public int MinBeforeExpiration
        {
            get
            {
                int minutes;
                // A missing or non-numeric value falls back to the one-minute default.
                if (!Int32.TryParse(SourceClaims[SecurityClaims.MIN_BEFORE_EXPIRATION], out minutes))
                    return 1;

                return minutes;
            }
            set
            {
                SourceClaims[SecurityClaims.MIN_BEFORE_EXPIRATION] = value.ToString();
            }
        }

        public virtual bool IsExpired()
        {
            // Strictly greater than: created at 10:00 with 1 minute, the token is still valid at
            // exactly 10:01 and expired at 10:01:30, where 1.5 > 1. Both times use local
            // DateTime.Now.
            return DateTime.Now.Subtract(this.CreationDate).TotalMinutes > this.MinBeforeExpiration;
        }

        public void ValidateTimeSpan()
        {
            if (this.IsExpired())
                throw new TokenExpiredException();
        }
    }
}
