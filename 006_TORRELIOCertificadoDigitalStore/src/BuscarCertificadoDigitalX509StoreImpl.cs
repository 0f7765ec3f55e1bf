using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Store.VO;
using TORRELIO.MicroServico.Base.Logs;

namespace TORRELIO.CertificadoDigital.Store
{
	/// <summary>
	/// Classe de negócio da impl
	/// </summary>
	internal class BuscarCertificadoDigitalX509StoreImpl : IBuscarCertificadoDigitalX509Store
	{
		private readonly IServiceProvider _serviceProvider;
		private X509 _certificadoX509;
		private INDDLog _log;

		/// <summary>
		/// Construtor da classe BuscarCertificadoDigitalX509StoreImpl
		/// </summary>
		/// <param name="serviceProvider">Service provider responsável pela injeção de dependência nos métodos públicos da interface</param>
		public BuscarCertificadoDigitalX509StoreImpl(IServiceProvider  serviceProvider)
		{
			_serviceProvider = serviceProvider;
			_certificadoX509 = new X509();
			
			var log = _serviceProvider.GetService<IGestorLog>();
			_log = log.GetLogger<INDDLog>();
		}

		/// <summary>
		/// Busca certificado pelo CNPJ completo ou pela raiz do CNPJ
		/// </summary>
		/// <param name="cnpj">CNPJ do certificado</param>
		/// <returns>Retorna um certificado do windows</returns>
		public CertificadoGetStoreQuery BuscarCertificadoPorCnpj(long cnpj)
		{
			try
			{
				_log?.Debug($"Capturando x509 na Store com filtro de cnpj.");

				List<CertificadoGetStoreQuery> certificadosEncontrados;
				// Routing depends only on the count of decimal digits. 9 to 14 digits is a full
				// CNPJ, 5 to 8 digits is a root, and anything else returns null. For example,
				// 12345678000199 has 14 digits and is treated as full, while 1234567 has 7 digits
				// and is treated as a root.
				if (VerificaCnpjCompleto(cnpj))
				{
					certificadosEncontrados = BuscaCertificadosNaStorePeloCnpjCompleto(cnpj);

					//Pega o certificado com maior data de Expiracao
					if (certificadosEncontrados.Any())
					{
						// When several certificates share the CNPJ, the one with the latest
						// NotAfter is chosen. Among equal dates, the first in store order is
						// taken.
						var maiorExp = certificadosEncontrados.OrderByDescending(cert => cert.DataExpiracao).First();
						return maiorExp;
					}
				}
				else if (VerificaCnpjNivelRaiz(cnpj))
				{
					certificadosEncontrados = BuscaCertificadosNaStorePeloCnpjRaiz(cnpj);
					if (certificadosEncontrados.Any())
					{
						//Filtra os certificados do menor cnpj encontrado na raiz
						long menorCnpj = certificadosEncontrados.OrderBy(cert => cert.Cnpj).First().Cnpj;
						var maiorExp = certificadosEncontrados.Where(cert => cert.Cnpj == menorCnpj).OrderByDescending(cert => cert.DataExpiracao).First();
						return maiorExp;
					}
				}
				else
				{
					_log?.Debug($"O CNPJ informado não tem um tamanho válido.");
				}


				_log?.Debug("Certificado não encontrado na Store do windows com o CNPJ informado.");
				return null;
			}
			catch (Exception ex)
			{
				_log?.Error("Erro ao tentar obter o certificado na store do windows utilizando o cnpj como filtro " + ex.Message + ". ST: " +ex.StackTrace);
				// The rethrow keeps only the message text and not the inner exception. The stack
				// trace survives only in the log.
				throw new Exception("Erro ao tentar obter o certificado na store do windows utilizando o cnpj como filtro " + ex.Message);
			}
		}

		/// <summary>
		/// Busca certificado na Store através do cnpj completo
		/// </summary>
		/// <param name="cnpjCompleto"></param>
		/// <returns></returns>
		private List<CertificadoGetStoreQuery> BuscaCertificadosNaStorePeloCnpjCompleto(long cnpjCompleto)
        {
            var stores = _serviceProvider.GetService<IStoreWindows>();
            // The full store is loaded on every call and filtered in memory. Each certificate's
            // CNPJ is parsed again for every check.
            var certificadosEncontrados = stores.BuscaCertificadosNaStore();
            
            _log?.Debug($"{certificadosEncontrados.Count} certificados encontrados na Store.");
			
            var certificados = new List<CertificadoGetStoreQuery>();
            foreach (var certificadoString in certificadosEncontrados)
            {
                if (EncontrouCertificadoPeloCnpjCompleto(cnpjCompleto, certificadoString))
                {
					// This parses the CNPJ a second time. It already matched the filter, so the
					// value is never 0 here.
					long cnpj = ObtemCnpjDoCertificado(certificadoString);
					var certificadoQuery = new CertificadoGetStoreQuery {Certificado = certificadoString, Cnpj = cnpj, DataExpiracao = certificadoString.NotAfter};
                    _log?.Debug($"Certificado com cnpj: {certificadoQuery.Cnpj} adicionado.");
					certificados.Add(certificadoQuery);
				}
            }

            return certificados;
        }
		
		/// <summary>
		/// Busca certificado na Store pela raiz do CNPJ
		/// </summary>
		/// <param name="cnpjRaiz">Raiz do cnpj</param>
		/// <returns>Lista de certificados encontrados</returns>
		private List<CertificadoGetStoreQuery> BuscaCertificadosNaStorePeloCnpjRaiz(long cnpjRaiz)
        {
            var stores = _serviceProvider.GetService<IStoreWindows>();
            var certificadosEncontrados = stores.BuscaCertificadosNaStore();

            _log?.Debug($"{certificadosEncontrados.Count} certificados encontrados pela raiz na Store.");
			
            var certificados = new List<CertificadoGetStoreQuery>();
            foreach (var certificadoString in certificadosEncontrados)
            {
                if (EncontrouCertificadoPeloCnpjRaiz(cnpjRaiz, certificadoString))
                {
					long cnpj = ObtemCnpjDoCertificado(certificadoString);
					var certificadoQuery = new CertificadoGetStoreQuery {Certificado = certificadoString, Cnpj = cnpj, DataExpiracao = certificadoString.NotAfter};
                    _log?.Debug($"Certificado com cnpj cnpjRaiz: {certificadoQuery.Cnpj} adicionado.");
					certificados.Add(certificadoQuery);
				}
            }

            return certificados;
        }

		/// <summary>
		/// Verifica se o CNPJ informado é um cnpj completo
		/// </summary>
		/// <param name="cnpj">Cnpj a ser verificado</param>
		/// <returns>Retorna true caso seja um CNPJ completo</returns>
		private bool VerificaCnpjCompleto(long cnpj)
		{
			// The digit count is taken from the number, so leading zeros are lost. A CNPJ that
			// starts with zeros is therefore counted with fewer digits and may fall into the root
			// range. Zero and negative values fall in neither range.
			var modulo = cnpj.ToString().Length;

			//8 é o nivel de raiz de um cnpj
			return (modulo >= 9 && modulo <= 14);
		}

		/// <summary>
		/// Verifica se o CNPJ informado é um cnpj de raiz
		/// </summary>
		/// <param name="cnpj">Cnpj a ser verificado</param>
		/// <returns>Retorna true caso seja um CNPJ raiz</returns>
		private bool VerificaCnpjNivelRaiz(long cnpj)
		{
			var modulo = cnpj.ToString().Length;

			//8 é o nivel de raiz de um cnpj
			return (modulo >= 5 && modulo <= 8);
		}

		/// <summary>
		/// Busca certificado pelo nome fantasia ou nome do certificado
		/// </summary>
		/// <param name="nome">Nome do certificado</param>
		/// <returns>Retorna um certificado do windows</returns>
		public CertificadoGetStoreQuery BuscarCertificadoPorNome(string nome)
		{
			try
			{
				_log?.Debug($"Capturando x509 na Store com filtro de nome.");

				var stores = _serviceProvider.GetService<IStoreWindows>();
				var certificadosEncontrados = stores.BuscaCertificadosNaStore();

				List<CertificadoGetStoreQuery> certificados = new List<CertificadoGetStoreQuery>();

				foreach (var certificadoString in certificadosEncontrados)
				{
					long cnpj;
					// The CNPJ is read for every certificate, before the name checks. A
					// certificate whose alternative name has no readable CNPJ makes the whole
					// search throw, even if its name would not match.
					cnpj = cnpj = ObtemCnpjDoCertificado(certificadoString);
					// The friendly name is tried first, then the simple subject name. Both
					// comparisons use ToUpper, so they ignore case, and a certificate is added at
					// most once.
					if (EncontrouCertificadoPeloNomeAmigavel(nome, certificadoString))
					{
						var certificadoQuery = new CertificadoGetStoreQuery { Certificado = certificadoString, Cnpj = cnpj, DataExpiracao = certificadoString.NotAfter };
						certificados.Add(certificadoQuery);
					}
					else if (EncontrouCertificadoPeloNomeCompleto(nome, certificadoString))
					{
						var certificadoQuery = new CertificadoGetStoreQuery { Certificado = certificadoString, Cnpj = cnpj, DataExpiracao = certificadoString.NotAfter };
						certificados.Add(certificadoQuery);
					}
				}

				//Pega o certificado com maior data de Expiracao
				if (certificados.Any())
				{
					// Among all name matches, possibly with different CNPJs, only the one with the
					// latest expiry is returned.
					var maiorExp = certificados.OrderByDescending(cert => cert.DataExpiracao).First();
					return maiorExp;
				}

				_log?.Debug("Certificado não encontrado na Store do windows com o Nome informado.");
				return null;
			}
			catch (Exception ex)
			{
				_log?.Error("Erro ao tentar obter o certificado na store do windows utilizando o nome como filtro " + ex.Message + ". ST: " + ex.StackTrace);
				throw new Exception("Erro ao tentar obter o certificado na store do windows utilizando o nome como filtro " + ex.Message);
			}
		}

		/// <summary>
		/// Obtem o CNPJ do certificado encontrado na store
		/// </summary>
		/// <param name="certificado">Certificado encontrado</param>
		/// <returns>Retorna um CNPJ</returns>
		private long ObtemCnpjDoCertificado(X509Certificate2 certificado)
		{
			_log?.Debug("Obtendo CNPJ do certificado encontrado na store");
			var cnpj = _certificadoX509.CapturarCNPJDeCerticado(certificado);
			if (!string.IsNullOrEmpty(cnpj))
			{
				return Convert.ToInt64(cnpj);
			}

			// 0 marks a certificate without a CNPJ. Callers store it as the CNPJ of the result.
			return 0;
		}

		/// <summary>
		/// Verifica se algum certificado encontrado ira atender o filtro de nome
		/// </summary>
		/// <param name="nome">Nome informado</param>
		/// <param name="certificado">Certificado do windows que sera verificado</param>
		/// <returns>Retorna true se algum certificado atender ao filtro</returns>
		private bool EncontrouCertificadoPeloNomeAmigavel(string nome, X509Certificate2 certificado)
		{
			// A null nome throws here, and the caller's catch wraps that exception.
			return ((!string.IsNullOrEmpty(certificado.FriendlyName)) && certificado.FriendlyName.ToUpper().Equals(nome.ToUpper()));
		}

		/// <summary>
		/// Verifica se algum certificado encontrado ira atender o filtro de nome
		/// </summary>
		/// <param name="nome">Nome informado</param>
		/// <param name="certificado">Certificado do windows que sera verificado</param>
		/// <returns>Retorna true se algum certificado atender ao filtro</returns>
		private bool EncontrouCertificadoPeloNomeCompleto(string nome, X509Certificate2 certificado)
		{
			// With forIssuer false, the simple name of the subject is used, not that of the
			// issuer.
			var nomeCompletoCertificado = certificado.GetNameInfo(X509NameType.SimpleName, false);
			return ((!string.IsNullOrEmpty(nomeCompletoCertificado)) && nomeCompletoCertificado.ToUpper().Equals(nome.ToUpper()));
		}

		/// <summary>
		/// Verifica se algum certificado encontrado ira atender o filtro de cnpj completo
		/// </summary>
		/// <param name="cnpj">CNPJ informado</param>
		/// <param name="certificado">Certificado do windows que sera verificado</param>
		/// <returns>Retorna true se algum certificado atender ao filtro</returns>
		private bool EncontrouCertificadoPeloCnpjCompleto(long cnpj, X509Certificate2 certificado)
		{
			var cnpjDoCertificado = _certificadoX509.CapturarCNPJDeCerticado(certificado);
			if (!string.IsNullOrEmpty(cnpjDoCertificado))
			{
				return Convert.ToInt64(cnpjDoCertificado).Equals(cnpj);
			}

			return false;
		}

		/// <summary>
		/// Verifica se algum certificado encontrado ira atender o filtro de cnpj raiz
		/// </summary>
		/// <param name="cnpj">CNPJ informado</param>
		/// <param name="certificado">Certificado do windows que sera verificado</param>
		/// <returns>Retorna true se algum certificado atender ao filtro</returns>
		private bool EncontrouCertificadoPeloCnpjRaiz(long cnpj, X509Certificate2 certificado)
		{
			var cnpjDoCertificado = _certificadoX509.CapturarCNPJRaizDeCerticado(certificado);
			if (!string.IsNullOrEmpty(cnpjDoCertificado))
			{
				return Convert.ToInt64(cnpjDoCertificado).Equals(cnpj);
			}

			return false;
		}
	}
}
