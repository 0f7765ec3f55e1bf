/*
 * Holds Windows P/Invoke declarations from crypt32.dll and advapi32.dll for adding a certificate
 * context to a store, setting a certificate context property, and acquiring or releasing a
 * cryptographic provider context.
 */
using System;
using System.Runtime.InteropServices;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado
{
    internal static class Crypt32
    {
        /// <summary>
        /// CertAddCertificateContextToStore keeps a certificate already in the store.
        /// </summary>
        internal const uint CERT_STORE_ADD_USE_EXISTING = 2;

        /// <summary>
        /// Sequential layout keeps the fields in declaration order so the struct matches the native
        /// CRYPT_KEY_PROV_INFO; reordering or adding fields would shift what the native side reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct CRYPT_KEY_PROV_INFO
        {
            [MarshalAs(UnmanagedType.LPWStr)] internal string pwszContainerName;
            [MarshalAs(UnmanagedType.LPWStr)] internal string pwszProvName;

            internal uint dwProvType;
            internal uint dwFlags;

            internal uint cProvParam;
            internal IntPtr rgProvParam;
            internal uint dwKeySpec;
        }

        /// <summary>
        /// SetLastError lets a false return be followed by Marshal.GetLastWin32Error to read the
        /// failure code.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CertAddCertificateContextToStore(
            IntPtr hCertStore,
            IntPtr pCertContext,
            uint dwAddDisposition,
            IntPtr ppStoreContext
        );

        [DllImport("CRYPT32.DLL", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CertSetCertificateContextProperty(IntPtr pCertContext, int dwPropId, int dwFlags,
            IntPtr pvData);

        /// <summary>
        /// On success the provider handle is written into hProv, and that handle must later be
        /// passed to CryptReleaseContext.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CryptAcquireContext(
            ref IntPtr hProv,
            string pszContainer,
            string pszProvider,
            int dwProvType,
            int dwFlags
        );

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptReleaseContext(
            IntPtr hProv,
            uint dwFlags
        );

    }
}
