/*
 * Declares the CRYPT32.DLL call that sets a certificate context property, the property id for key
 * provider info, and the CRYPT_KEY_PROV_INFO layout used to marshal that data.
 */
using System;
using System.Runtime.InteropServices;

namespace TORRELIO.CertificadoDigital.Store
{
	public static class Crypt32
	{
		/// <summary>
		/// Certificate context property ids.
		/// </summary>
		internal enum CertSet : uint
		{
			CERT_KEY_PROV_INFO_PROP_ID = 2
		}

		[DllImport("CRYPT32.DLL", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern bool CertSetCertificateContextProperty(
			IntPtr pCertContext,
			uint dwPropId,
			int dwFlags,
			IntPtr pvData
			);

		/// <summary>
		/// Sequential layout keeps the fields in the native order, and the two name strings are
		/// marshalled as wide-character pointers.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct CRYPT_KEY_PROV_INFO
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			internal String pwszContainerName;
			[MarshalAs(UnmanagedType.LPWStr)]
			internal String pwszProvName;
			internal UInt32 dwProvType;
			internal UInt32 dwFlags;
			internal UInt32 cProvParam;
			internal IntPtr rgProvParam;
			internal UInt32 dwKeySpec;
		}
	}
}
