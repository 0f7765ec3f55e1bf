/*
 * Reads the CNPJ from a certificate. It finds the subject alternative name extension and parses
 * that extension's raw bytes into a flat ASN.1 tag list. It then takes the first string-typed
 * value that follows the CNPJ object identifier. The root variant keeps only the first eight
 * characters.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Store
{
	public class X509
	{
		private const string NOM_ALT = "2.5.29.17";
		private const string OID_CNPJ = "2.16.76.1.3.3";

		public string CapturarCNPJRaizDeCerticado(X509Certificate2 x509)
		{
			var cnpjCompleto = CapturarCNPJDeCerticado(x509);

			if (!string.IsNullOrEmpty(cnpjCompleto))
			{
				// For the value 12345678000190 this gives 12345678; a value shorter than eight
				// characters makes Substring throw.
				cnpjCompleto = cnpjCompleto.Substring(0, 8);
			}
			return cnpjCompleto;
		}

		public string CapturarCNPJDeCerticado(X509Certificate2 x509)
		{
			string documento = string.Empty;
			try
			{
				X509ExtensionEnumerator extencoes = x509.Extensions.GetEnumerator();
				while (extencoes.MoveNext())
				{
					X509Extension extensao = extencoes.Current;
					// se a extensão for o nome alternativo do titular
					if (extensao.Oid.Value.Equals(NOM_ALT))
					{
						// extrai as informações do objeto ASN.1
						documento = ExtrairCNPJCompleto(extensao.RawData);
						// Only the first matching extension is examined, and its result is
						// returned even when it is empty.
						return documento;
					}
				}
			}
			catch (Exception e)
			{
				// Any failure, from reading the extension or from parsing it, is wrapped with this
				// message and kept as the inner exception.
				throw new Exception("Erro ao extrair CNPJ do certificado", e);
			}
			// Reached only when the certificate has no subject alternative name extension, so the
			// result is an empty string.
			return documento;
		}

		private string ExtrairCNPJCompleto(byte[] extensao)
		{
			ASN1Helper parser = new ASN1Helper(ref extensao);
			string documento = string.Empty;
			for (int i = 0; i < parser.TagList.Count; i++)
			{
				if (parser.TagList[i].TagId == TagID.OBJECT_IDENTIFIER)
				{
					var id = parser.TagList[i].Format(extensao);

					if (id.Equals(OID_CNPJ))
					{
						// Steps past the identifier tag itself before looking for the value that
						// belongs to it.
						i++;
						// avança até a próxima Tag de dados
						while (i < parser.TagList.Count && (parser.TagList[i].TagId != TagID.OCTET_STRING && parser.TagList[i].TagId != TagID.UTF8_STRING && parser.TagList[i].TagId != TagID.PrintableString))
						{
							i++;
						}
						// If no string-typed tag follows, documento stays empty and the outer loop
						// also ends, because i already equals the count.
						if (i < parser.TagList.Count)
						{
							var dado = parser.TagList[i].Format(extensao);
							switch (id)
							{
								// somente o CNPJ é relevante
								case OID_CNPJ:
									// Keeps the first 14 characters, the length of a CNPJ; a
									// shorter value makes Substring throw.
									documento = dado.Substring(0, 14);
									// Setting i to the count stops the outer loop at the first
									// match.
									i = parser.TagList.Count;
									break;
								default:
									break;
							}
						}
					}
				}
			}
			return documento;
		}
	}
}
