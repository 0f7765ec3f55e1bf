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
	/// Classe de negocio da impl
	/// </summary>
	internal class BuscarTodosCertificadosStoreImpl : IBuscarTodosCertificadosStore
	{
		private readonly IServiceProvider _serviceProvider;
		private X509 _certificadoX509;
		private INDDLog _log;

		/// <summary>
		/// Construtor da classe BuscarTodosCertificadosStoreImpl
		/// </summary>
		/// <param name="serviceProvider">Service provider responsável pela injeção de dependência nos métodos públicos da interface</param>
		public BuscarTodosCertificadosStoreImpl(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
			_certificadoX509 = new X509();

			var log = _serviceProvider.GetService<IGestorLog>();
			_log = log.GetLogger<INDDLog>();
		}

		/// <summary>
		/// Busca todos os certificados do Windows de acordo com os filtros (se for informado), e retorna uma lista.
		/// </summary>
		/// <param name="cnpjs">Uma lista de cnpjs, pode ser nulo caso não informado</param>
		/// <param name="nomes">Uma lista de nomes, pode ser nulo caso não informado</param>
		/// <returns>Retorna uma lista de certificados</returns>
		public IEnumerable<CertificadoGetStoreQuery> BuscarTodosCertificados(List<long> cnpjs, List<string> nomes)
		{
			try
			{
				var stores = _serviceProvider.GetService<IStoreWindows>();

				_log?.Debug($"Capturando certificados na Store com filtro.");
				var listaDeCertificadosEncontrados = stores.BuscaCertificadosNaStore();
				var certificadosFiltrados = new List<CertificadoGetStoreQuery>();

				foreach (var certificadoString in listaDeCertificadosEncontrados)
				{
					string cnpjDoCertificado = ObtemCnpjDoCertificado(certificadoString);

					// "0" is the marker from ObtemCnpjDoCertificado for a certificate without a
					// CNPJ. Such certificates are skipped before any filter runs.
					if (cnpjDoCertificado.Equals("0") || CertificadoNaoEstaDeAcordoComFiltro(cnpjs, nomes, certificadoString, cnpjDoCertificado))
					{
						continue;
					}

					_log?.Debug("Certificado com CNPJ " + cnpjDoCertificado + " encontrado.");
					var certificadoQuery = new CertificadoGetStoreQuery
					{
						Certificado = certificadoString,
						Cnpj = Convert.ToInt64(cnpjDoCertificado),
						DataExpiracao = certificadoString.NotAfter
					};

					// This keeps at most one certificate per CNPJ, the one with the latest expiry.
					certificadosFiltrados = AdicionaCertificadoComMaiorDataDeExpiracao(certificadosFiltrados, certificadoQuery);
				}

				if (!certificadosFiltrados.Any())
				{
					_log?.Debug("Nenhum Certificado encontrado na store do Windows com os filtros informados.");
				}

				return certificadosFiltrados;
			}
			catch (Exception ex)
			{
				_log?.Error("Erro ao tentar obter todos os certificados com filtros da store " + ex.Message + ". ST: " + ex.StackTrace);
				throw new Exception("Erro ao tentar obter todos os certificados com filtros da store " + ex.Message);
			}
		}

		/// <summary>
		/// Busca todos certificados do windows através do cnpj raiz e retorna uma lista.
		/// </summary>
		/// <param name="cnpj">CNPJ completo para extrair o CNPJ raiz</param>
		/// <returns>Retorna uma lista de certificados</returns>
		public IEnumerable<CertificadoGetStoreQuery> BuscarTodosCertificados(long cnpj)
		{
			try
			{
				// The root is the first 8 of 14 digits after left-padding with zeros. For example,
				// 1234567000190 becomes 01234567000190, whose root is 01234567, stored as 1234567.
				long cnpjRaiz = Convert.ToInt64(cnpj.ToString().PadLeft(14, '0').Substring(0, 8));

				var stores = _serviceProvider.GetService<IStoreWindows>();
				var certificadosEncontrados = stores.BuscaCertificadosNaStore();

				_log?.Debug($"{certificadosEncontrados.Count} certificados encontrados pela raiz na Store.");

				var certificados = new List<CertificadoGetStoreQuery>();
				foreach (var certificadoString in certificadosEncontrados)
				{
					if (EncontrouCertificadoPeloCnpjRaiz(cnpjRaiz, certificadoString))
					{
						// The return value is ignored. The call still throws for a certificate
						// whose alternative name lacks a CNPJ, and it logs.
						ObtemCnpjDoCertificado(certificadoString);

						var certificadoQuery = new CertificadoGetStoreQuery
						{
							Certificado = certificadoString,
							Cnpj = cnpjRaiz,
							DataExpiracao = certificadoString.NotAfter
						};

						_log?.Debug($"Certificado com cnpj cnpjRaiz: {certificadoQuery.Cnpj} adicionado.");
						certificados.Add(certificadoQuery);
					}
				}

				return certificados;
			}
			catch (Exception ex)
			{
				_log?.Error("Erro ao tentar obter todos os certificados com filtros da store " + ex.Message + ". ST: " + ex.StackTrace);
				throw new Exception("Erro ao tentar obter todos os certificados com filtros da store " + ex.Message);
			}
		}

		/// <summary>
		/// Verifica algum certificado encontrado ira atender o filtro de CNPJ Raiz
		/// </summary>
		/// <param name="cnpj">Cnpj informado</param>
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

		/// <summary>
		/// Busca todos os certificados do Windows de acordo, e retorna uma lista.
		/// </summary>
		/// <returns>Retorna uma lista de certificados</returns>
		public IEnumerable<CertificadoGetStoreQuery> BuscarTodosCertificados()
		{
			try
			{
				var stores = _serviceProvider.GetService<IStoreWindows>();

				_log?.Debug($"Capturando certificados na Store.");
				var listaDeCertificadosEncontrados = stores.BuscaCertificadosNaStore();
				var certificadosFiltrados = new List<CertificadoGetStoreQuery>();

				foreach (var certificadoString in listaDeCertificadosEncontrados)
				{
					string cnpjDoCertificado = ObtemCnpjDoCertificado(certificadoString);

					// Certificates without a CNPJ are left out. All others are deduplicated by
					// CNPJ, keeping the latest expiry.
					if (cnpjDoCertificado.Equals("0"))
					{
						continue;
					}

					_log?.Debug("Certificado com CNPJ " + cnpjDoCertificado + " encontrado.");
					var certificadoQuery = new CertificadoGetStoreQuery
					{
						Certificado = certificadoString,
						Cnpj = Convert.ToInt64(cnpjDoCertificado),
						DataExpiracao = certificadoString.NotAfter
					};

					certificadosFiltrados = AdicionaCertificadoComMaiorDataDeExpiracao(certificadosFiltrados, certificadoQuery);
				}

				if (!certificadosFiltrados.Any())
				{
					_log?.Debug("Nenhum certificado encontrado na store do Windows.");
				}

				return certificadosFiltrados;
			}
			catch (Exception ex)
			{
				_log?.Error("Erro ao tentar obter todos os certificados com filtros da store " + ex.Message + ". ST: " + ex.StackTrace);
				throw new Exception("Erro ao tentar obter todos os certificados da store " + ex.Message);
			}
		}

		/// <summary>
		/// Busca CNPJ que já foi adicionado a Lista e se a data de expiracao do novo certificado é maior, caso seja troca os certificados.
		/// </summary>
		/// <param name="listaDeCertificados">Lista com os certificados adicionados</param>
		/// <param name="certificadoQuery">Certificado para realizar a validação</param>
		/// <returns></returns>
		private List<CertificadoGetStoreQuery> AdicionaCertificadoComMaiorDataDeExpiracao(List<CertificadoGetStoreQuery> listaDeCertificados, CertificadoGetStoreQuery certificadoQuery)
		{
			// Matching is on the full CNPJ. On equal expiry dates the certificate added first
			// stays.
			var certificadoAdicionado = listaDeCertificados.Where(cert => cert.Cnpj == certificadoQuery.Cnpj).FirstOrDefault();
			if (certificadoAdicionado == null)
			{
				listaDeCertificados.Add(certificadoQuery);
			}
			else if (certificadoQuery.DataExpiracao > certificadoAdicionado.DataExpiracao)
			{
				// The replacement is appended at the end, so the list order does not follow store
				// order.
				listaDeCertificados.Remove(certificadoAdicionado);
				listaDeCertificados.Add(certificadoQuery);
			}

			return listaDeCertificados;
		}

		/// <summary>
		/// Verifica se algum certificado encontrado ira atender o filtro de nome ou CNPJ
		/// </summary>
		/// <param name="cnpjs">Uma lista de cnpjs, pode ser nulo caso não informado</param>
		/// <param name="nomes">Uma lista de nomes, pode ser nulo caso não informado</param>
		/// <param name="certificado">Certificado do windows que sera verificado</param>
		/// <param name="cnpjDoCertificado">Cnpj do certificado encontrado</param>
		/// <returns></returns>
		private bool CertificadoNaoEstaDeAcordoComFiltro(List<long> cnpjs, List<string> nomes, X509Certificate2 certificado, string cnpjDoCertificado)
		{
			// With no active filter the result stays false, so every certificate is accepted when
			// both lists are empty or null.
			bool certificaoNoAtendeFiltro = false;
			_log?.Debug("Verificando se o certificado encontrado esta de acordo com o filtro informado");

			// The filter is active only when the first name is non-empty. A list whose first entry
			// is empty is treated as having no name filter.
			if (nomes != null && nomes.Count > 0 && !string.IsNullOrEmpty(nomes.FirstOrDefault()))
			{
				var nomeCompletoCertificado = certificado.GetNameInfo(X509NameType.SimpleName, false);
				// A match on either the simple subject name or the friendly name, ignoring case,
				// satisfies the name filter.
				certificaoNoAtendeFiltro = !nomes.Any(x => x.ToUpper().Equals(nomeCompletoCertificado.ToUpper()))
				                           && !nomes.Any(x => x.ToUpper().Equals(certificado.FriendlyName.ToUpper()));
			}

			// When a CNPJ filter is active it overwrites the name result. A certificate then
			// passes on CNPJ alone, and the name filter is not combined with it.
			if (cnpjs != null && cnpjs.Count > 0 && cnpjs.FirstOrDefault() > 0)
			{
				//Verifica se o cnpjs possui raiz em comum com o cnpj informado ou se o cnpj inteiro esta na lista do filtro
				certificaoNoAtendeFiltro = !cnpjs.Contains(Convert.ToInt64(cnpjDoCertificado.Substring(0, 8))) && !cnpjs.Contains(Convert.ToInt64(cnpjDoCertificado));
			}

			return certificaoNoAtendeFiltro;
		}


		/// <summary>
		/// Verifica se algum certificado encontrado ira atender o filtro de CNPJ
		/// </summary>
		/// <param name="cnpj">CNPJ informado</param>
		/// <param name="certificado">Certificado do windows que sera verificado</param>
		/// <param name="cnpjDoCertificado">Cnpj do certificado encontrado</param>
		/// <returns></returns>
		private bool CertificadoNaoEstaDeAcordoComFiltro(long cnpj, X509Certificate2 certificado, string cnpjDoCertificado)
		{
			bool certificaoNoAtendeFiltro = true;
			_log?.Debug("Verificando se o certificado encontrado esta de acordo com o filtro informado");

			//Verifica se o cnpj possui raiz em comum com o cnpj do certificado ou se e o cnpj inteiro
			certificaoNoAtendeFiltro = !cnpj.Equals(Convert.ToInt64(cnpjDoCertificado.Substring(0, 8))) && !cnpj.Equals(Convert.ToInt64(cnpjDoCertificado));

			return certificaoNoAtendeFiltro;
		}

		/// <summary>
		/// Obtem o CNPJ do certificado encontrado na store
		/// </summary>
		/// <param name="certificado">Certificado encontrado</param>
		/// <returns>Retorna a string com o CNPJ do certificado</returns>
		private string ObtemCnpjDoCertificado(X509Certificate2 certificado)
		{
			var cnpjDoCertificado = _certificadoX509.CapturarCNPJDeCerticado(certificado);
			if (!string.IsNullOrEmpty(cnpjDoCertificado))
			{
				return cnpjDoCertificado;
			}

			// "0" stands for a missing CNPJ, and the callers compare against this exact string.
			return "0";
		}
	}
}
