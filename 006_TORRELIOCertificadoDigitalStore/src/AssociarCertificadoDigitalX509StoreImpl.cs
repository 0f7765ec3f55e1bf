using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base.Logs;

namespace TORRELIO.CertificadoDigital.Store
{
	/// <summary>
	/// Classe de negócio da impl
	/// </summary>
	internal class AssociarCertificadoDigitalX509StoreImpl : IAssociarCertificadoDigitalX509Store
	{
		private readonly IServiceProvider _serviceProvider;
		private INDDLog _log;
		/// <summary>
		/// OID of the X.509 Subject Alternative Name extension, which holds the other-name entries
		/// searched for the CNPJ.
		/// </summary>
		private const string NOM_ALT = "2.5.29.17";
		/// <summary>
		/// OID that the code treats as the CNPJ entry inside the alternative-name extension.
		/// </summary>
		private const string OID_CNPJ = "2.16.76.1.3.3";
		/// <summary>
		/// Static, so every instance shares this lock and container association is serialized
		/// across the whole process.
		/// </summary>
		private static object _lockArquivoConfiguracao = new object();

		/// <summary>
		/// Construtor da classe AssociarCertificadoDigitalX509StoreImpl
		/// </summary>
		/// <param name="serviceProvider">Service provider responsável pela injeção de dependência nos métodos públicos da interface</param>
		public AssociarCertificadoDigitalX509StoreImpl(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;

			var log = _serviceProvider.GetService<IGestorLog>();
			_log = log.GetLogger<INDDLog>();
		}

		/// <summary>
		/// Realiza a associação da chave privada com o certificado enviado.
		/// </summary>
		/// <param name="certificado">Certificado X509</param>
		/// <param name="chaveCertificado">Chave utilizada para salvar o certificado.</param>
		/// <param name="chaveSenha">Senha do certificado.</param>
		/// <returns>Certificado X509</returns>
		public X509Certificate2 AssociarCertificado(X509Certificate2 certificado, string chaveCertificado, string chaveSenha)
		{
			// This throws when the certificate has a Subject Alternative Name extension but no
			// CNPJ can be read from it. A certificate with no such extension passes and yields an
			// empty string.
			CapturarCNPJDeCerticado(certificado);

			_log?.Debug($"Associando o certificado {chaveCertificado} com a chave privada.");
			
			// The result of the CNPJ read above is discarded, so that call only matters for its
			// exception. A certificate whose alternative-name extension has no CNPJ fails here,
			// before any container is touched.
			return AssociarCertificadoContainer(certificado, chaveCertificado, chaveCertificado, chaveSenha);
		}

		/// <summary>
		/// Captura o CNPJ do certificado.
		/// </summary>
		/// <param name="x509">Certificado X509</param>
		/// <returns>CNPJ do certificado</returns>
		public string CapturarCNPJDeCerticado(X509Certificate2 x509)
		{
			var cnpj = string.Empty;
			try
			{
				// Only the first Subject Alternative Name extension is examined, because the
				// method returns as soon as it is found.
				foreach (X509Extension extension in x509.Extensions)
				{
					if (extension.Oid.Value.Equals(NOM_ALT))
					{
						cnpj = ExtrairCNPJCompleto(extension.RawData);
						if (string.IsNullOrEmpty(cnpj))
						{
							throw new Exception("Erro ao extrair CNPJ do certificado");
						}

						return cnpj;
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is wrapped, including the empty-CNPJ exception thrown just above, so
				// callers see a single exception type with the cause inside it.
				throw new Exception("Erro ao extrair CNPJ do certificado", ex);
			}

			// Reached only when the certificate has no alternative-name extension, and then the
			// result is empty.
			return cnpj;
		}

		/// <summary>
		/// Extrai o CNPJ completo do certificado.
		/// </summary>
		/// <param name="extensao"></param>
		/// <returns></returns>
		private string ExtrairCNPJCompleto(byte[] extensao)
		{
			ASN1Helper asn = new ASN1Helper(ref extensao);

			var cnpj = string.Empty;

			for (int i = 0; i < asn.TagList.Count; i++)
			{
				if (asn.TagList[i].TagId == TagID.OBJECT_IDENTIFIER)
				{
					string oid = asn.TagList[i].Format(extensao);

					if (oid.Equals(OID_CNPJ))
					{
						// The value does not sit directly after its OID tag. This scans forward to
						// the first octet, UTF8 or printable string tag that follows, and stops at
						// the end of the list.
						i += 1;
						while (i < asn.TagList.Count &&
						      (asn.TagList[i].TagId != TagID.OCTET_STRING &&
						       asn.TagList[i].TagId != TagID.UTF8_STRING &&
						       asn.TagList[i].TagId != TagID.PrintableString))
							i++;

						if (i < asn.TagList.Count)
						{
							string stringData = asn.TagList[i].Format(extensao);

							// This switch can only match OID_CNPJ, because the enclosing if
							// already required that OID.
							switch (oid)
							{
								case OID_CNPJ:
									// Only the first 14 characters are kept. Substring throws if
									// the value is shorter, and CapturarCNPJDeCerticado wraps that
									// throw.
									cnpj = stringData.Substring(0, 14);
									return cnpj;
							}
						}
					}
				}
			}

			// Empty when no CNPJ OID is present or no string tag follows it. The caller treats
			// that case as an error.
			return cnpj;
		}

		/// <summary>
		/// Associa o certificado ao container do usuario de acordo com o tipo de provedor (com certificado na middleware ou arquivo) e hardware (com ou sem permição de escrita)
		/// </summary>
		/// <param name="certificado">Certificado extraído</param>
		/// <param name="cnpjDoCertificado">CNPJ do certificado</param>
		/// <param name="chaveCertificado">Chave para identificar o certificado</param>
		/// <param name="chaveSenha">Chave para identificar a senha do certificado</param>
		/// <returns></returns>
		private X509Certificate2 AssociarCertificadoContainer(X509Certificate2 certificado, string cnpjDoCertificado, string chaveCertificado, string chaveSenha)
		{
			// The store property change and the call to the external provider run one at a time
			// under the shared static lock.
			lock (_lockArquivoConfiguracao)
			{
				_log?.Debug($"Associando certificado no container do client da Dinamo.");
				var provinfoPtr = IntPtr.Zero;

				try
				{
					//Cria ou retorna o container referente ao cnpj do certificado
					TacNdCsp.DCSPAddContainer(cnpjDoCertificado, chaveSenha, chaveSenha);
					
					var keyProvInfo = new Crypt32.CRYPT_KEY_PROV_INFO();
					keyProvInfo.pwszProvName = "Dinamo HSM Cryptographic Provider";
					keyProvInfo.pwszContainerName = cnpjDoCertificado;
					keyProvInfo.dwProvType = 0x00000001;
					keyProvInfo.dwFlags = 1;
					keyProvInfo.cProvParam = 0;
					keyProvInfo.rgProvParam = IntPtr.Zero;
					keyProvInfo.dwKeySpec = 2;
					// Unmanaged copy of the structure that is passed to the native call. It is
					// freed in the finally block whatever the outcome.
					provinfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Crypt32.CRYPT_KEY_PROV_INFO)));
					// fDeleteOld is false because the block was just allocated and holds no
					// earlier structure to release.
					Marshal.StructureToPtr(keyProvInfo, provinfoPtr, false);

					//Associa o container com o certificado obtido na middleware
					Crypt32.CertSetCertificateContextProperty(certificado.Handle, (uint)Crypt32.CertSet.CERT_KEY_PROV_INFO_PROP_ID, 0, provinfoPtr);
				}
				catch (DllNotFoundException)
				{
					_log?.Debug($"Não foi encontrado o Agent do HSM instalado, neste caso o certificado irá retornar sem a chave privada.");
				}
				catch (Exception ex)
				{
					_log?.Error($"Falha ao associar a chave privada no certificado. Detalhes: " + ex.Message);
				}
				finally
				{
					if (provinfoPtr != IntPtr.Zero)
					{
						Marshal.FreeHGlobal(provinfoPtr);
					}
				}
			}

			// The same instance is returned. Any association was made on its native handle, not on
			// a copy.
			return certificado;
		}
	}
}
