/*
 * Contracts for producing a certificate string and for loading an object's state from one.
 */
namespace Melvolin.Core.Security.Certificates
{
    public interface ICertificate
    {
        string GetCertificate();
    }

    public interface ICertificateReader
    {
        void ReadCertificate(string certificate);
    }
}
