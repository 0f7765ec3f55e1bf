using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.Tests
{
    /// <summary>
    /// A self-signed certificate of the given name made by openssl and put with its key in Mono's personal store
    /// (certmgr), as the README has a user install one. Mono gives no private key to a stored certificate whose
    /// private exponent openssl wrote with a leading zero byte (a few keys in a hundred), and the product then finds
    /// no certificate of that name: such a key is made again.
    /// </summary>
    internal static class TestCertificate
    {
        public static void InstallInMy(string dir, string name)
        {
            for (int attempt = 0; attempt < 10; attempt++)
            {
                MakePfx(dir, name, 2, "teste");
                Run(dir, "openssl", "x509 -in cert.pem -outform der -out cert.cer");
                Run(dir, "certmgr", "-importKey -c -p teste My cert.pfx");
                Run(dir, "certmgr", "-add -c My cert.cer");
                string thumbprint = new X509Certificate2(Path.Combine(dir, "cert.cer")).Thumbprint;
                var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                try
                {
                    if (store.Certificates.Cast<X509Certificate2>().Any(c => c.Thumbprint == thumbprint && c.HasPrivateKey))
                        return;
                }
                finally { store.Close(); }
            }
            throw new InvalidOperationException("certificate " + name + " not stored with its key");
        }

        /// <summary>A self-signed PFX of the name made by openssl in dir (cert.pfx, from key.pem and cert.pem); its path.</summary>
        public static string MakePfx(string dir, string name, int days, string password)
        {
            Directory.CreateDirectory(dir);
            Run(dir, "openssl", "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days " + days + " -subj \"/CN=" + name + "\"");
            Run(dir, "openssl", "pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -out cert.pfx -inkey key.pem -in cert.pem -passout pass:" + password);
            return Path.Combine(dir, "cert.pfx");
        }

        private static void Run(string dir, string file, string args)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                process.StandardError.ReadToEndAsync();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
        }
    }
}
