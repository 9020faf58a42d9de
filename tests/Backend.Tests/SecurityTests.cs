/*
 * Exercises the security library from the outside: tokens are written into certificates and read
 * back, then checked by a validator against a key and an issuer list. Expiry is derived from a
 * creation timestamp plus a minute count, and key certificates must restore their parameters. RSA
 * encryption must round-trip under a generated key pair, and hashing must yield fixed digests for
 * each algorithm. Each test builds its own inputs.
 */
using System;
using System.Collections.Generic;
using Melvolin.Core.Extensions;
using Melvolin.Core.Security.Certificates;
using Melvolin.Core.Security.Encryption;
using Melvolin.Core.Security.Encryption.Asymmetric;
using Xunit;

namespace Backend.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void TokenClaimsTravelThroughACertificate()
        {
            // Only the issuer and lifetime are set here; the token supplies its own TokenKey and
            // CreationDate, and the assertions below require both generated values to come back
            // unchanged from the certificate.
            var token = new Token { Issuer = "shop", MinBeforeExpiration = 30 };
            var read = new Token(token.ToCertificate());

            Assert.Equal(token.TokenKey, read.TokenKey);
            Assert.Equal("shop", read.Issuer);
            Assert.Equal(30, read.MinBeforeExpiration);
            Assert.Equal(token.CreationDate, read.CreationDate);
            Assert.False(read.IsExpired());

            // The validator needs the matching key. When an issuer list is given, the token's
            // issuer must be in it, and by the last assertion an empty list or null rejects the
            // token.
            var validator = new TokenValidator();
            Assert.True(validator.IsValid(read, token.TokenKey));
            Assert.False(validator.IsValid(read, "other"));
            Assert.False(validator.IsValid(read, token.TokenKey, new TokenIssuers()));
            Assert.True(validator.IsValid(read, token.TokenKey, new TokenIssuers { "shop" }));
            Assert.False(validator.IsValid(read, token.TokenKey, null));
        }

        [Fact]
        public void TokenExpiresAfterItsMinutes()
        {
            // The creation date is stored as a tick-count string ten minutes in the past, while
            // the lifetime is five minutes, so 10 > 5 puts the token past expiry.
            var claims = new Dictionary<string, string>
            {
                { SecurityClaims.TOKEN_KEY, "k" },
                { SecurityClaims.CREATION_DATE, DateTime.Now.AddMinutes(-10).Ticks.ToString() },
                { SecurityClaims.MIN_BEFORE_EXPIRATION, "5" }
            };
            var token = new Token(new ReadOnlyDictionary<string, string>(claims));

            Assert.True(token.IsExpired());
            // ValidateTimeSpan reports expiry by throwing, not by returning false.
            Assert.Throws<TokenExpiredException>(() => token.ValidateTimeSpan());
        }

        [Fact]
        public void KeyCertificatesReadBackTheirParameters()
        {
            var unique = new UniqueKeyCertificate();
            unique.ReadCertificate(new UniqueKeyCertificate("42").GetCertificate());
            Assert.Equal("42", unique.Parameter);

            var composite = new CompositeKeyCertificate();
            // The test requires values containing '=' and ';' to come back unchanged, so the
            // certificate encoding cannot split on those characters inside parameters.
            composite.ReadCertificate(new CompositeKeyCertificate("a", "b=c", "d;e").GetCertificate());
            Assert.Equal(new[] { "a", "b=c", "d;e" }, new[] { composite.Param1, composite.Param2, composite.Param3 });
        }

        [Fact]
        public void RsaEncryptorRoundTripsWithAGeneratedKeyPair()
        {
            // The same generated pair is passed for both directions, so it must carry the private
            // key as well as the public one.
            var keyPair = KeyPairExtension.Generate(1024);
            var rsa = new RSAEncryptor();

            var encrypted = rsa.EncryptToString("secret", keyPair);

            Assert.Equal("secret", rsa.Decrypt(encrypted, keyPair));
            // Two separate Encryptor instances are used, so ciphertext from one must decrypt in
            // another built from the same RSA encryptor and key pair.
            Assert.Equal("secret", new Encryptor(rsa, keyPair).Decrypt(new Encryptor(rsa, keyPair).Encrypt("secret")));
        }

        [Fact]
        public void HashComputesEachAlgorithm()
        {
            // The hex strings are the expected lowercase digests of "abc" for each algorithm.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashExtensions.ConvertToHexString(Hash.ComputeHash("abc", HashType.MD5)));
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", HashExtensions.ConvertToHexString(Hash.ComputeHash("abc", HashType.SHA1)));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", HashExtensions.ConvertToHexString(Hash.ComputeHash("abc", HashType.SHA256)));
            // SHA-512 is checked by length only: 512 bits is 64 bytes.
            Assert.Equal(64, Hash.ComputeHash("abc", HashType.SHA512).Length);
            // IsEqualTo compares digest contents: equal for the same input, unequal when one
            // character changes.
            Assert.True(Hash.ComputeHash("abc", HashType.MD5).IsEqualTo(Hash.ComputeHash("abc", HashType.MD5)));
            Assert.False(Hash.ComputeHash("abc", HashType.MD5).IsEqualTo(Hash.ComputeHash("abd", HashType.MD5)));
        }
    }
}
