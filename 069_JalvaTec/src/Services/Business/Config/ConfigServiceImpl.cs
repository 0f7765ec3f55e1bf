/*
 * Validates and persists the application's configuration. The Check methods inspect one settings
 * object and throw a BusinessException with a Portuguese message at the first rule it breaks; they
 * return normally when every rule passes. The data methods each open a connection from the
 * provider held by DatabaseContext.Instance, get the config DAO bound to it and hand the read or
 * write to that DAO. Connection settings for the main database are kept in the local-machine
 * registry under the DomainManager virtual path instead. The Test methods build a fresh provider
 * from a settings object, so a connection can be tried before it is saved. The update methods here
 * call no Check method, so validation happens only when a caller runs one first.
 */
using JalvaTec.Security;
using System;
using System.Collections.Generic;
using System.Net;
using Microsoft.Win32;

using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.ADFS;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using System.Threading;
using System.Data;
using System.Text.RegularExpressions;
using JalvaTec.eForms.Services.Business.Config;

namespace JalvaTec.Services.Business.Config
{
	/// <summary>
	/// Has no instance fields. Every member takes its inputs from arguments or from the
	/// DatabaseContext, registry, DomainManager and ConnectorServiceFactory singletons, so calls
	/// share state only through those.
	/// </summary>
	public class ConfigServiceImpl : IConfigService, IBusinessService
	{
		#region IConfigService Members

		#region Configurações Gerais

		/// <summary>
		/// The DAO decides how the stored parameters of the given type become a T. The using block
		/// disposes the connection only after the return value has been produced.
		/// </summary>
		public T GetConfig<T>(ParametersType type)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				return dao.GetConfig<T>(type);
			}
		}

		/// <summary>
		/// Writes config for the given parameter type without checking it; nothing here rejects
		/// out-of-range or missing values.
		/// </summary>
		public void UpdateConfig(ParametersType type, object config)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				dao.UpdateConfig(type, config);
			}
		}

		#endregion

		#region  Verificação de campos obrigatórios

		/// <summary>
		/// Rules run in order and the first failure wins. The print-check timeout must be 30 to 480
		/// minutes inclusive, so 30 and 480 pass and 29 fails. The news-tab link and tooltip are
		/// required only while UseLinkNewseMonitor is set. ServerName is then required and
		/// character-checked.
		/// </summary>
		public void CheckGeneralSettings(ConfigGeneralSettingsVO genSettings)
		{
			if (genSettings.AbortConfirmImpressionTimeOut < 30 || genSettings.AbortConfirmImpressionTimeOut > 480)
			{
				throw new BusinessException("O tempo máximo para verificação de impressão deve estar entre 30 e 480 minutos");
			}
			// Only the single value 4198 is rejected; no other range check is applied to the port
			// here.
			if (genSettings.PortImpressionControl == 4198)
			{
				throw new BusinessException("A porta 4198 já é utilizada pelo Connector Service");
			}
			if (genSettings.UseLinkNewseMonitor)
			{
				if (string.IsNullOrEmpty(genSettings.LinkNewseMonitor))
					throw new BusinessException("O Link da aba novidades deve ser preenchido");
				// This is a substring test, so the scheme text may appear anywhere in the link,
				// not only at its start.
				if (!genSettings.LinkNewseMonitor.Contains("https://") && !genSettings.LinkNewseMonitor.Contains("http://"))
					throw new BusinessException("O Link da aba novidades não está valido");
				if (string.IsNullOrEmpty(genSettings.MessagemToolTipNewseMonitor))
					throw new BusinessException("O tooltip da aba novidades deve ser preenchido");
			}
			if (string.IsNullOrEmpty(genSettings.ServerName))
				throw new BusinessException("O nome do servidor deve ser preenchido");
			#region validação de caracteres especiais do servername
			// char.IsLetterOrDigit accepts accented letters, so this list catches the accented
			// ones it names; any character that is not a letter or digit fails in the else branch.
			// Example: "srv01" passes, "srv-01" fails on '-' and "São1" fails on 'ã'.
			string caracteresespeciais = "àáâãäèéêëìíîïòóôõöùúûüÀÁÂÃÄÈÉÊËÌÍÎÒÓÔÕÖÙÚÛÜçÇñÑ";
			char[] charArray = genSettings.ServerName.ToCharArray();
			foreach (char ch in charArray)
			{
				if (char.IsLetterOrDigit(ch))
				{
					if (caracteresespeciais.IndexOf(ch) > -1)
						throw new BusinessException("O nome do servidor não pode conter caracteres acentuados ou outros caracteres especiais");
				}
				else
					throw new BusinessException("O nome do servidor não pode conter espaços em branco, hífen, arroba ou outros caracteres especiais");
			}
			#endregion
		}

		/// <summary>
		/// TimeSpan.Parse throws for null, badly formatted or out-of-range text, and the bare catch
		/// turns each of these into one BusinessException: "08:30" passes, "8h30" fails. The parsed
		/// value is discarded, so this only validates.
		/// </summary>
		public void CheckB2BSettings(ConfigB2BVO b2bConfig)
		{
			try
			{
				TimeSpan.Parse(b2bConfig.B2bServiceTimeStartString);
			}
			catch
			{
				throw new BusinessException("O horário de início do B2B Service está com formato incorreto");
			}
		}

		/// <summary>
		/// All DFe rules apply only when UseDFeServiceToConsultDFe is set. The separate-database
		/// connection is checked only when DFeServiceTablesInOtherDatabase is set. At least one of
		/// the NF-e, MDF-e or CT-e output connection IDs must be 1 or more, and the storage days
		/// must be at least 1.
		/// </summary>
		public void CheckConfigDFe(ConfigDFeVO config)
		{
			if (config.UseDFeServiceToConsultDFe)
			{
				if (config.DFeServiceTablesInOtherDatabase)
				{
					// Enum.ToString returns the member name, so this equals "0" only when the
					// provider value is 0 and no member is named for 0; that case is treated as no
					// SGBD chosen.
					if (config.DFeDabaseConnection.Provider.ToString() == "0")
						throw new BusinessException("O campo SGBD deve estar preenchido");

					CheckDatabaseConnectionSettings(config.DFeDabaseConnection);
				}

				if (config.UseDFeServiceToConsultDFe)
				{
					if (config.NFeOutputConnectionID < 1 && config.MDFeOutputConnectionID < 1 && config.CTeOutputConnectionID < 1)
						throw new BusinessException("Selecione uma conexão de saída para Jobs NF-e, Jobs MDF-e e/ou Jobs CT-e");

					if (config.DFeNSUStoreDays < 1)
						throw new BusinessException("Informe a quantidade total de dias para armazenamento dos documentos consultados");
				}
			}
		}

		/// <summary>
		/// When checkServerId is false, the identifier rules, including the duplicate lookup, are
		/// skipped. The database and download-address rules run either way.
		/// </summary>
		public void CheckConfigCold(ConfigColdVO config, bool checkServerId)
		{
			if (checkServerId)
			{
				if (string.IsNullOrEmpty(config.ServerId))
					throw new BusinessException("A identificação do servidor Cold deve ser preenchida");

				#region validação de caracteres especiais do identificador
				// Same character rule as ServerName in CheckGeneralSettings: accented letters from
				// the list and any non-letter, non-digit character are rejected.
				string caracteresespeciais = "àáâãäèéêëìíîïòóôõöùúûüÀÁÂÃÄÈÉÊËÌÍÎÒÓÔÕÖÙÚÛÜçÇñÑ";
				char[] charArray = config.ServerId.ToCharArray();
				foreach (char ch in charArray)
				{
					if (char.IsLetterOrDigit(ch))
					{
						if (caracteresespeciais.IndexOf(ch) > -1)
							throw new BusinessException("A identificação do servidor Cold não pode conter caracteres acentuados ou outros caracteres especiais");
					}
					else
					{
						throw new BusinessException("A identificação do servidor Cold não pode conter espaços em branco, hífen, arroba ou outros caracteres especiais");
					}
				}
				#endregion validação de caracteres especiais do identificador


				#region Validação de identificador de servidor repetido
				// Gets the identifiers already registered from the Cold file generator instance
				// service. Comparison goes through ToLower on both sides, so "COLD1" clashes with
				// "cold1".
				JalvaTec.eForms.Services.Business.ColdInstance.IColdFileGeneratorInstanceService serviceColdfileGenInst = (JalvaTec.eForms.Services.Business.ColdInstance.IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);
				List<string> lstServersId = serviceColdfileGenInst.FindAllColdServerIdentifications(false);
				foreach (string sId in lstServersId)
				{
					if (sId.ToLower() == config.ServerId.ToLower())
						throw new BusinessException("Já há outro servidor Cold registrado com este mesmo identificador. Favor escolher outro");
				}
				#endregion
			}
			// Same "0" test as in CheckConfigDFe: an unnamed zero provider value counts as no SGBD
			// chosen.
			if (config.FileGeneratorDabaseConnection.Provider.ToString() == "0")
				throw new BusinessException("O campo SGBD deve estar preenchido");

			CheckDatabaseConnectionSettings(config.FileGeneratorDabaseConnection);
			// The download address is optional; when given, it must parse as an absolute URI with
			// the http scheme (see CheckURIHttp).
			if (!string.IsNullOrEmpty(config.DownloadsAddress))
				CheckURIHttp(config.DownloadsAddress, "Endereço para download de arquivo ZIP está incorreto");
		}

		/// <summary>
		/// The address is required only when a proxy is used. Credentials are checked on their own
		/// flag, independently of UsesProxyServer.
		/// </summary>
		public void CheckProxySettings(ConfigProxyVO proxyConfig)
		{
			if (proxyConfig.UsesProxyServer)
			{
				if (string.IsNullOrEmpty(proxyConfig.Address))
					throw new BusinessException("O campo endereço é obrigatório");

				// The port is trimmed but the address is not: "proxy" with port " 8080" becomes
				// "proxy:8080", and an empty port leaves the address unchanged.
				string address = proxyConfig.Address + (string.IsNullOrEmpty(proxyConfig.Port) ? "" : ":" + proxyConfig.Port.Trim());
				try
				{
					// The WebProxy is built only to see whether its constructor accepts the
					// address. The object is discarded, and any exception becomes the
					// invalid-address message.
					System.Net.WebProxy wProxy = new System.Net.WebProxy(address, false);
				}
				catch
				{
					throw new BusinessException("O campo endereço está com um valor inválido");
				}
			}

			if (proxyConfig.UsesProxyAutentication)
			{
				if (string.IsNullOrEmpty(proxyConfig.UserName))
					throw new BusinessException("O campo usuário é obrigatório");
			
				if (string.IsNullOrEmpty(proxyConfig.Password))
					throw new BusinessException("O campo senha é obrigatório");
			}
		}

		#endregion

		#region Configurações de Acesso ao Banco de Dados

		/// <summary>
		/// Provider is read once and copied into both Provider and DestProvider, so a destination
		/// starts equal to the source. The stored text is converted with Convert.ToInt32 and cast
		/// to DBProviders. If the key or a value is absent, the null from OpenSubKey or GetValue
		/// makes this method throw.
		/// </summary>
		public ConfigDatabaseConnectionVO GetConfigDatabaseConnection()
		{
			ConfigDatabaseConnectionVO config = new ConfigDatabaseConnectionVO();
			// Opened read-only; UpdateDatabaseConnectionSettings opens the same key writable.
			RegistryKey dom = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", false);

			config.Provider = (DBProviders)Convert.ToInt32(dom.GetValue("Provider").ToString());
			config.DestProvider = (DBProviders)Convert.ToInt32(dom.GetValue("Provider").ToString());
			config.CryptConnectionString = dom.GetValue("ConnectionString").ToString();
			// As DatabaseContext reads the same value: a connection string stored in clear is taken as it is.
			try { config.ConnectionString = Cryptography.Decrypt(Cryptography.DefaultKey, config.CryptConnectionString); }
			catch (FormatException) { config.ConnectionString = config.CryptConnectionString; }
			// These two run in this order and only after ConnectionString holds the decrypted, or
			// clear, string.
			config.SeparateConnectionStringFields();
			config.MountConnectionString();

			return config;
		}

		/// <summary>
		/// Stores CryptConnectionString as given, so the caller must have filled it;
		/// ConnectionString itself is not written. The provider is written as the text of
		/// GetHashCode and read back through Convert.ToInt32 in GetConfigDatabaseConnection.
		/// Opening the key for writing needs write rights on HKLM.
		/// </summary>
		public void UpdateDatabaseConnectionSettings(ConfigDatabaseConnectionVO config)
		{
			RegistryKey dom = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", true);
			dom.SetValue("ConnectionString", config.CryptConnectionString);
			dom.SetValue("Provider", config.Provider.GetHashCode().ToString());
		}

		/// <summary>
		/// Server may be empty only for Firebird. Database, user and password are always required,
		/// and checking stops at the first empty field.
		/// </summary>
		public void CheckDatabaseConnectionSettings(ConfigDatabaseConnectionVO config)
		{
			if (config.Provider != DBProviders.Firebird && string.IsNullOrEmpty(config.Server))
				throw new BusinessException("O campo Servidor deve estar preenchido ");

			if (string.IsNullOrEmpty(config.Database))
				throw new BusinessException("O campo Banco de dados deve estar preenchido ");

			if (string.IsNullOrEmpty(config.User))
				throw new BusinessException("O campo Usuário deve estar preenchido ");

			if (string.IsNullOrEmpty(config.Password))
				throw new BusinessException("O campo Senha deve estar preenchido ");
		}

		/// <summary>
		/// Checks the same fields as CheckDatabaseConnectionSettings, but the server and SGBD rules
		/// look at DestProvider instead of Provider.
		/// </summary>
		public void CheckDestDatabaseConnectionSettings(ConfigDatabaseConnectionVO config)
		{
			// An Oracle destination takes no server (the export screen clears it), nor does Firebird.
			if (config.DestProvider != DBProviders.Firebird && config.DestProvider != DBProviders.Oracle && string.IsNullOrEmpty(config.Server))
				throw new BusinessException("O campo Servidor deve estar preenchido ");

			if (string.IsNullOrEmpty(config.Database))
				throw new BusinessException("O campo Banco de dados deve estar preenchido ");

			if (string.IsNullOrEmpty(config.User))
				throw new BusinessException("O campo Usuário deve estar preenchido ");

			if (string.IsNullOrEmpty(config.Password))
				throw new BusinessException("O campo Senha deve estar preenchido ");

			// Besides the shared field checks, the destination is one the export screen offers (SQL Server, Oracle) or
			// Firebird.
			if (config.DestProvider != DBProviders.SQLServer && config.DestProvider != DBProviders.Oracle && config.DestProvider != DBProviders.Firebird)
				throw new BusinessException("O campo SGBD deve estar preenchido ");

		}

		/// <summary>
		/// Builds a new provider for config.Provider and points it at config.ConnectionString. The
		/// test therefore runs against the unsaved settings, not the active DatabaseContext
		/// provider, and ConnectionString must already hold the plain string.
		/// </summary>
		public void TestDatabaseConnection(ConfigDatabaseConnectionVO config)
		{
			IProvider provider = DatabaseContext.Instance.GetNewProvider(config.Provider);
			(provider as DataBaseProvider).StringConnection = config.ConnectionString;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				dao.TestDatabaseConnection();
			}
		}
		/// <summary>
		/// Works like TestDatabaseConnection but picks the provider from DestProvider; the
		/// connection string is still config.ConnectionString.
		/// </summary>
		public void TestDestDatabaseConnection(ConfigDatabaseConnectionVO config)
		{
			IProvider provider = DatabaseContext.Instance.GetNewProvider(config.DestProvider);
			(provider as DataBaseProvider).StringConnection = config.ConnectionString;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				dao.TestDatabaseConnection();
			}
		}

		/// <summary>
		/// Tests against a named table, falling back to TBPARAMETERS when TableName is null, empty
		/// or whitespace.
		/// </summary>
		public void TestDatabaseConnectionIndex(ConfigDatabaseConnectionVO config)
		{
			IProvider provider = DatabaseContext.Instance.GetNewProvider(config.Provider);
			(provider as DataBaseProvider).StringConnection = config.ConnectionString;

			string tableName = "TBPARAMETERS";
			if (!string.IsNullOrWhiteSpace(config.TableName))
				tableName = config.TableName;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				dao.TestDatabaseConnectionIndex(tableName);
			}
		}

		#endregion

		/// <summary>
		/// InitField.iNumberOpt is treated as the unset marker for the numeric fields, while names
		/// and the folder use empty strings. The first missing field throws.
		/// </summary>
		public void CheckConfigColdImportXmlSettings(OutputColdImportConfigXmlVO config)
		{
			if (config.ColdID == InitField.iNumberOpt) throw new BusinessException("O Cold é obrigatório");
			if (string.IsNullOrEmpty(config.FirstPageName)) throw new BusinessException("É obrigatório informar a 1ª página do formulário");
			if (config.FirstPageTotalItens == InitField.iNumberOpt) throw new BusinessException("É obrigatório informar o total de itens da 1ª página do formulário");
			if (string.IsNullOrEmpty(config.SecondPageName)) throw new BusinessException("É obrigatório informar a 2ª página do formulário");
			if (config.SecondPageTotalItens == InitField.iNumberOpt) throw new BusinessException("É obrigatório informar o total de itens da 2ª página do formulário");
			if (string.IsNullOrEmpty(config.PathFolder)) throw new BusinessException("É obrigatório informar o diretório de leitura dos arquivos");
		}

		/// <summary>
		/// Nothing is required while federation is off. When it is on, the IdentityProvider and
		/// ServiceProvider objects must both be present, and whitespace-only values count as empty.
		/// A certificate name is needed only if WantAuthnRequestsSigned is set.
		/// </summary>
		public void CheckAdfsSettings(AdfsConfig config)
		{
			if (config.EnableFederation)
			{
				if (string.IsNullOrWhiteSpace(config.IdentityProvider.IdpEntityId)) throw new BusinessException("O Entity ID do Identity Provider é obrigatório");
				if (string.IsNullOrWhiteSpace(config.IdentityProvider.IdpMetadata)) throw new BusinessException("A URL da Metadata do Identity Provider é obrigatória");
				if (string.IsNullOrWhiteSpace(config.IdentityProvider.SingleLogoutServiceUrl)) throw new BusinessException("A URL de logout do Identity Provider é obrigatória");

				if (string.IsNullOrWhiteSpace(config.ServiceProvider.OrganizationName)) throw new BusinessException("O nome da Empresa do Service Provider é obrigatório");
				if (string.IsNullOrWhiteSpace(config.ServiceProvider.OrganizationUrl)) throw new BusinessException("A URL da Empresa do Service Provider é obrigatória");
				if (config.IdentityProvider.WantAuthnRequestsSigned && string.IsNullOrWhiteSpace(config.ServiceProvider.CertificateName)) throw new BusinessException("O certificado é obrigatório caso esteja configurada a exigência da assinatura nas requisições");

				if (string.IsNullOrWhiteSpace(config.ServiceProvider.MonitorApplicationRootUrl)) throw new BusinessException("A URL do e-Monitor do Service Provider é obrigatório");
				if (string.IsNullOrWhiteSpace(config.ServiceProvider.MonitorApplicationEntityId)) throw new BusinessException("O Entity ID do e-Monitor do Service Provider é obrigatório");
				if (string.IsNullOrWhiteSpace(config.ServiceProvider.ColdApplicationRootUrl)) throw new BusinessException("A URL do e-ColdWeb do Service Provider é obrigatório");
				if (string.IsNullOrWhiteSpace(config.ServiceProvider.ColdApplicationEntityId)) throw new BusinessException("O Entity IDdo e-ColdWeb do Service Provider é obrigatório");
			}
		}
		/// <summary>
		/// Rules apply only when ActiveMonitorNumberFailure is set; InstanceId -1 and
		/// DateTime.MinValue are the unset markers. The date window, compared on dates alone,
		/// applies only when configExists is false. A begin date 90 days back makes AddDays(90)
		/// equal today and passes. One 91 days back lands on yesterday and fails. Tomorrow fails
		/// the second rule.
		/// </summary>
		public void CheckNumberFailure(ConfigNumberFailureVO config, bool configExists)
		{
			if (config.ActiveMonitorNumberFailure)
			{
				if (config.InstanceId == -1)
					throw new BusinessException("A instância de processamento é obrigatória.");
				if (config.DateBegin == DateTime.MinValue)
					throw new BusinessException("A data de início é obrigatória.");
				if(config.DateBegin.AddDays(90).Date<DateTime.Now.Date && !configExists)
					throw new BusinessException("A data de início não pode ser menor que 90 dias da data atual.");
				if (config.DateBegin.Date > DateTime.Now.Date && !configExists)
					throw new BusinessException("A data de início não pode ser maior que a data atual.");
				if (config.ExecutionTime==null)
					throw new BusinessException("O horário de processamento é obrigatório.");
			}
		}

		/// <summary>
		/// Rejects a null config or a negative EmailAccountId; an ID of 0 passes this check.
		/// </summary>
		public void CheckEmailConfigCertificates(ConfigCertificatesVO config)
		{

			if(config == null || config?.EmailAccountId < 0){
				throw new BusinessException("É necessário possuir um cadastro de e-mail de certificados expirados na aba de configurações gerais.");
			}
		}
		/// <summary>
		/// All or nothing: if any of the account, the three subject/body IDs or the recipients is
		/// set, all must be set and every recipient must be valid. A config with none of them set
		/// passes.
		/// </summary>
		public void CheckConfigCertificates(ConfigCertificatesVO config)
		{
			if (config.EmailAccountId != InitField.iNumberOpt ||
				config.BodySubjectId30Days != InitField.iNumberOpt ||
				config.BodySubjectId20Days != InitField.iNumberOpt ||
				config.BodySubjectId10Days != InitField.iNumberOpt ||
				!string.IsNullOrEmpty(config.DestEmails))
			{
				if (config.EmailAccountId == InitField.iNumberOpt)
					throw new BusinessException("É obrigatório informar uma conta de e-mail");

				if (string.IsNullOrEmpty(config.DestEmails))
					throw new BusinessException("O campo destinatários deve estar preenchido");

				bool errorEmail = false;
				string[] destEmails = config.DestEmails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string s in destEmails)
				{
					if (s.Trim() == "")
						continue;

					if (!uUtil.CheckEMail(s.Trim()))
					{
						errorEmail = true;
						break;
					}
				}

				if (errorEmail)
					throw new BusinessException("Há endereço(s) de e-mail inválido(s) no campo destinatários");

				if (config.BodySubjectId30Days == InitField.iNumberOpt)
					throw new BusinessException("É obrigatório informar um assunto/corpo para 30 dias de antecedência");

				if (config.BodySubjectId20Days == InitField.iNumberOpt)
					throw new BusinessException("É obrigatório informar um assunto/corpo para 20 dias de antecedência");

				if (config.BodySubjectId10Days == InitField.iNumberOpt)
					throw new BusinessException("É obrigatório informar um assunto/corpo para 10 dias de antecedência");
			}
		}

		/// <summary>
		/// Three cases. An account ID above 0 with recipients has its recipients validated. An
		/// account without recipients, or recipients without an account, throws. Neither set
		/// passes. Whitespace-only recipients count as empty.
		/// </summary>
		public void CheckConfigPrintBlock(ConfigPrintBlockVO config)
		{
			if (config.EmailAccountId > 0 && !string.IsNullOrWhiteSpace(config.EmailReceivers))
			{
				bool errorEmail = false;
				string[] destEmails = config.EmailReceivers.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string s in destEmails)
				{
					if (s.Trim() == "")
						continue;

					if (!uUtil.CheckEMail(s.Trim()))
					{
						errorEmail = true;
						break;
					}
				}

				if (errorEmail)
					throw new BusinessException("Há endereço(s) de e-mail inválido(s) no campo destinatários");
			}
			else if(config.EmailAccountId > 0 && string.IsNullOrWhiteSpace(config.EmailReceivers))
			{
				throw new BusinessException("O campo destinatários deve estar preenchido");
			}
			else if(config.EmailAccountId <= 0 && !string.IsNullOrWhiteSpace(config.EmailReceivers))
			{
				throw new BusinessException("É obrigatório informar uma conta de e-mail");
			}
		}

		/// <summary>
		/// Each environment group is validated only when present, homologation before production.
		/// </summary>
		public void CheckConfigADe(JalvaTec.eForms.VO.Config.ConfigADeVO config)
		{
			if (config.WebServicesHomolog != null) VerifyADeWSFields(config.WebServicesHomolog, "homologação");
			if (config.WebServicesProduction != null) VerifyADeWSFields(config.WebServicesProduction, "produção");
		}

		/// <summary>
		/// Nothing is checked when UsePix is off. Otherwise the limits are inclusive: attempts 3 to
		/// 99 and interval 1 to 99 seconds.
		/// </summary>
		public void CheckConfigPix(ConfigPixVO config)
		{
			if (config.UsePix)
			{
				if (string.IsNullOrEmpty(config.UrlApiPix)) throw new BusinessException("Url da Api é obrigatória.");
				if (string.IsNullOrEmpty(config.UrlApiIdentity)) throw new BusinessException("Url do Identity é obrigatória.");
				if (string.IsNullOrEmpty(config.UrlApiConfig)) throw new BusinessException("Url da Api de Configuração é obrigatória.");
				if (config.NumberOfAttempts<3 || config.NumberOfAttempts>99) throw new BusinessException("Quantidade máxima de tentativas deve estar entre 3 e 99.");
				if (config.TimeBetweenAttempts<1 || config.TimeBetweenAttempts> 99) throw new BusinessException("Intervalo entre tentativas deve estar entre 1 e 99 segundos.");
			}
		}

		/// <summary>
		/// A group counts as in use when any of its four URLs is filled; versions alone do not
		/// trigger the check. Every URL and version is then required, in Status, Send, Consult,
		/// Return order, with environment inserted into the message.
		/// </summary>
		private void VerifyADeWSFields(JalvaTec.eForms.VO.Config.ADeWebServices wsADeGroup, string environment)
		{
			if (!string.IsNullOrEmpty(wsADeGroup.ConsultUrl) || !string.IsNullOrEmpty(wsADeGroup.ReturnUrl) || !string.IsNullOrEmpty(wsADeGroup.SendUrl) || !string.IsNullOrEmpty(wsADeGroup.StatusUrl))
			{
				if (string.IsNullOrEmpty(wsADeGroup.StatusUrl))
					throw new BusinessException(string.Format("O endereço do web service de Status AD-e do ambiente de {0} deve estar preenchido", environment));
				if (string.IsNullOrEmpty(wsADeGroup.StatusVersion))
					throw new BusinessException(string.Format("A versão do web service de Status AD-e do ambiente de {0} deve estar preenchida", environment));
				if (string.IsNullOrEmpty(wsADeGroup.SendUrl))
					throw new BusinessException(string.Format("O endereço do web service de Envio AD-e do ambiente de {0} deve estar preenchido", environment));
				if (string.IsNullOrEmpty(wsADeGroup.SendVersion))
					throw new BusinessException(string.Format("A versão do web service de Envio AD-e do ambiente de {0} deve estar preenchida", environment));
				if (string.IsNullOrEmpty(wsADeGroup.ConsultUrl))
					throw new BusinessException(string.Format("O endereço do web service de Consulta AD-e do ambiente de {0} deve estar preenchido", environment));
				if (string.IsNullOrEmpty(wsADeGroup.ConsultVersion))
					throw new BusinessException(string.Format("A versão do web service de Consulta AD-e do ambiente de {0} deve estar preenchida", environment));
				if (string.IsNullOrEmpty(wsADeGroup.ReturnUrl))
					throw new BusinessException(string.Format("O endereço do web service de Retorno AD-e do ambiente de {0} deve estar preenchido", environment));
				if (string.IsNullOrEmpty(wsADeGroup.ReturnVersion))
					throw new BusinessException(string.Format("A versão do web service de Retorno AD-e do ambiente de {0} deve estar preenchida", environment));
			}
		}

		/// <summary>
		/// With remote print on, the three paths and the primary URL are required. Both URLs must
		/// pass CheckURIHttp, the second only when filled.
		/// </summary>
		public void CheckConfigRemotePrint(ConfigRemotePrintVO config)
		{
			if (config.UseRemotePrint)
			{
				if (string.IsNullOrWhiteSpace(config.WorkingPath))
					throw new BusinessException("O campo Diretório de trabalho deve estar preenchido");
				if (string.IsNullOrWhiteSpace(config.PackageBasePath))
					throw new BusinessException("O campo Diretório base do pacote deve estar preenchido");
				if (string.IsNullOrWhiteSpace(config.PackageGenPath))
					throw new BusinessException("O campo Diretório de geração do pacote deve estar preenchido");
				if (string.IsNullOrWhiteSpace(config.RemotePrintServerUrl))
					throw new BusinessException("O campo URL do Remote Print Server deve estar preenchido");
				if (!string.IsNullOrWhiteSpace(config.RemotePrintServerUrl))
					CheckURIHttp(config.RemotePrintServerUrl, "O endereço primário do servidor do Print Server está incorreto");
				if (!string.IsNullOrWhiteSpace(config.RemotePrintServerSecondUrl))
					CheckURIHttp(config.RemotePrintServerSecondUrl, "O endereço secundário do servidor do Print Server está incorreto");
			}
		}

		/// <summary>
		/// EPEC and rejected-document reprocessing are checked independently, each only when its
		/// flag is set. All ranges are inclusive: EPEC attempts 1 to 10, rejected-document attempts
		/// 1 to 20, and both intervals 1 to 24. At least one cStat list is required, and each
		/// filled list must match IsValidCStats.
		/// </summary>
		public void CheckConfigAutomaticReprocessing(ConfigAutomaticReprocessingVO config)
		{
			if (config.SyncPendingEPEC)
			{
				if (config.NumberOfAttemptsEPEC < 1 || config.NumberOfAttemptsEPEC > 10)
					throw new BusinessException("O campo de quantidade de tentativas deve estar preenchido com valor entre 1 e 10.");

				if (config.TimeBetweenAttemptsEPEC < 1 || config.TimeBetweenAttemptsEPEC > 24)
					throw new BusinessException("O campo de intervalo entre cada tentativa deve estar preenchido com valor entre 1 e 24.");
			}

			if (config.AutReprocessRejectedDoc)
			{
				if (config.NumberOfAttempts < 1 || config.NumberOfAttempts > 20)
					throw new BusinessException("O campo de quantidade de tentativas para reprocessar um documento rejeitado deve estar preenchido com valor entre 1 e 20.");

				if (config.TimeBetweenAttempts < 1 || config.TimeBetweenAttempts > 24)
					throw new BusinessException("O campo de intervalo entre cada tentativa de reprocessar um documento rejeitado deve estar preenchido com valor entre 1 e 24.");

				if (string.IsNullOrWhiteSpace(config.OutputCStatReject) && string.IsNullOrWhiteSpace(config.EntryCStatReject))
					throw new BusinessException("cStat de documentos de saída ou entrada deve estar preenchido.");

				if (!string.IsNullOrWhiteSpace(config.OutputCStatReject) && !IsValidCStats(config.OutputCStatReject))
					throw new BusinessException("cStat de documentos de saída está em um padrão inválido. Padrão válido: 111,222,333");

				if (!string.IsNullOrWhiteSpace(config.EntryCStatReject) && !IsValidCStats(config.EntryCStatReject))
					throw new BusinessException("cStat de documentos de entrada está em um padrão inválido. Padrão válido: 111,222,333");
			}
		}

		/// <summary>
		/// Only checked when UseOkta is set; all five fields are required, and whitespace-only text
		/// counts as empty.
		/// </summary>
		public void CheckConfigOkta(ConfigOktaVO config)
		{
			if (config.UseOkta)
			{
				if (string.IsNullOrWhiteSpace(config.ClientId))
					throw new BusinessException("OKTA - O campo 'Client ID' deve estar preenchido");
				if (string.IsNullOrWhiteSpace(config.Url))
					throw new BusinessException("OKTA - O campo 'URL' deve estar preenchido");
				if (string.IsNullOrWhiteSpace(config.UrleMonitorLogin))
					throw new BusinessException("OKTA - O campo 'URL redirecionamento eMonitor Login' deve estar preenchido");
				if (string.IsNullOrWhiteSpace(config.UrlColdWebLogin))
					throw new BusinessException("OKTA - O campo 'URL redirecionamento ColdWeb Login' deve estar preenchido");
				if (string.IsNullOrWhiteSpace(config.UrlLogout))
					throw new BusinessException("OKTA - O campo 'URL redirecionamento Logout' deve estar preenchido");

			}
		}


		#endregion
		#region Métodos de inicialização
		/// <summary>
		/// Remove as configurações.
		/// </summary>
		public void RemoveSettings(ParametersType parameterType)
		{
			// Same per-call connection pattern as GetConfig. The delete is passed straight to the
			// DAO with no check or confirmation here.
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				dao.RemoveSettings(parameterType);
			}
		}

		public int GetDataBaseVersionParameters()
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				return dao.GetDataBaseVersionParameters();
			}
		}
		#endregion

		#region Lista CNPJs

		/// <summary>
		/// The returned DataSet is a disconnected ADO.NET object, so it stays readable after the
		/// using block disposes the connection.
		/// </summary>
		public DataSet GetCNPJsLast60Days()
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				return dao.GetCNPJsLast60Days();
			}
		}

		#endregion

		#region Lista de Registros por CNPJ e tipo Job

		/// <summary>
		/// cnpj and jobType pass straight to the DAO; no format check on the CNPJ happens here.
		/// </summary>
		public int GetRegisterCountByCNPJandJob(string cnpj, TorrelioJobType jobType)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				return dao.GetRegisterCountByCNPJandJob(cnpj, jobType);
			}
		}
		#endregion

		/// <summary>
		/// Decides by the runtime type of a connection created from the active provider: true only
		/// for IBM Informix's IfxConnection. The connection is created and disposed just to inspect
		/// its type.
		/// </summary>
		public bool IsInformixConnection()
		{
			IProvider informix = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = informix.CreateConnection())
			{
				if (conn is IBM.Data.Informix.IfxConnection)
					return true;
			}
			return false;

		}


		private void CheckURIHttp(string uri, string message)
		{
			try
			{
				Uri endpointAddress = new Uri(uri);
				if (endpointAddress.Scheme != Uri.UriSchemeHttp)
					throw new BusinessException(message);
			}
			catch (UriFormatException)
			{
				throw new BusinessException(message);
			}
		}

		private bool IsValidCStats(string source)
		{
			// Two- or three-digit codes separated by single commas and nothing else: "111,222,333"
			// and "12" match, while "1", "1111", "111," and "111, 222" do not.
			bool match = Regex.IsMatch(source, "^((\\d{2,3}\\,)?)+\\d{2,3}$");

			return match;
		}

		public ConfigFrontEndVO getConfigFrontEnd()
		{
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				return dao.GetConfigFrontEnd();
			}
		}

		/// <summary>
		/// No validation of ConfigFrontEndVO happens before the DAO write.
		/// </summary>
		public void UpdateConfigFrontEnd(ConfigFrontEndVO config)
		{
			IProvider provider = DatabaseContext.Instance.Provider;

			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				dao.UpdateConfigFrontEnd(config);
			}
		}

		/// <summary>
		/// Returns the DAO's stored identifier as is; what comes back when none is stored depends
		/// on the DAO.
		/// </summary>
		public string GetRedisServerIdentifier()
		{
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection())
			{
				IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, conn);
				return dao.GetRedisServerIdentifier();
			}
		}
	}
}
