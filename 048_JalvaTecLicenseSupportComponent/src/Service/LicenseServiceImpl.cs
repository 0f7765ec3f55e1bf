/*
 * Stores, activates and queries a license held as encrypted XML in the database through a DAO.
 * Each query decrypts and deserializes the most recently stored license, so that row drives every
 * answer. Activation sends a serialized CrossTalk request to a web service, through a proxy read
 * from the database when one is configured. It then saves the returned token, removes the failed
 * or superseded license and registers the license's CNPJs in a control table. CNPJ validation
 * checks the last transmission, the product, a matching enterprise and its expiry or grace period,
 * then returns the status as an int.
 */
using JalvaTec.License.Core.DAL;

using JalvaTec.License.Log;

using JalvaTec.License.SupportComponent.DAO;

using JalvaTec.License.SupportComponent.WSLicense;

using JalvaTec.License.Util;

using JalvaTec.License.Util.Util;

using JalvaTec.License.VO;

using JalvaTec.License.VO.Enum;

using System;

using System.Collections.Generic;

using System.Linq;

using System.Net;

using System.Threading;

using System.Xml.Serialization;



namespace JalvaTec.License.SupportComponent.Service

{

	internal class LicenseServiceImpl : ILicenseService

	{

		/// <summary>
		/// Encrypts the stored password and the CNPJs written to and looked up in the grace-time
		/// control table, and decrypts the last-transmission date, so it has to match whatever
		/// wrote those rows.
		/// </summary>
		private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";



		/// <summary>
		/// Used only for values handed back to callers: the grace-time string and each CNPJ|date
		/// entry.
		/// </summary>
		private const string GraceTimeKey = "<GRACE_TIME_KEY>";



		private readonly ILog _log;



		private ILicenseDAO _licenseDAO;



		private readonly WebServer _webServer = new WebServer();



		/// <summary>
		/// Serializes ValidateCnpjNotRegister within this instance so its read-then-insert of a
		/// grace-time row is not interleaved by concurrent validations.
		/// </summary>
		private object thisLock = new object();



		public LicenseServiceImpl()

		{

			if (_log is null)

			{

				_log = LicenseLogFactory.Instance.GetLogger("SupportComponentController");

			}



			_licenseDAO = new LicenseDAOImpl();

		}



		/// <summary>
		/// ExistLicense returns a pair. A non-blank Value means the license is already stored, and
		/// only a blank Key leads to an insert. When Key is set but Value is blank, nothing is
		/// written and LicenseLoad is still returned. Any exception becomes
		/// LicenseErrorSavingInDataBase.
		/// </summary>
		public ActivateLicenseStatusEnum SaveLicenseXml(string licenseXml, Guid licenseGuid)

		{

			try

			{

				KeyValuePair<string, string> license = _licenseDAO.ExistLicense(licenseGuid);



				if (!string.IsNullOrWhiteSpace(license.Value))

				{

					_log.Info("Esta licença ja se encontra salva no banco de dados.");

					return ActivateLicenseStatusEnum.LicenseAlreadyInDataBase;

				}



				if (string.IsNullOrWhiteSpace(license.Key))

				{

					var pass = Encryption.Encrypt(EncryptionKey, DateTime.Now.ToDateTimeString());

					_licenseDAO.SaveLicenseXml(licenseXml, licenseGuid, pass);

				}



				return ActivateLicenseStatusEnum.LicenseLoad;

			}

			catch (Exception ex)

			{

				_log.ErrorFormat("Erro ao salvar a licença na tabela de controle: {0}, ST: {1}", ex.Message, ex.StackTrace);



				return ActivateLicenseStatusEnum.LicenseErrorSavingInDataBase;

			}

		}



		/// <summary>
		/// The previous latest license is read before activation so it can be compared afterwards.
		/// A failed status or any exception removes the given license. On success, the old license
		/// is removed only when both were found and their ids differ, and then the license's CNPJs
		/// are registered.
		/// </summary>
		public ActivateLicenseStatusEnum ActivateLicense(LicenseVO license)

		{

			try

			{

				_log.Info("Procurando licença antiga");

				var oldLicense = FindLastLicense();



				_log.Info("Preparando para enviar ao webservice");

				var status = SendSucessActiveLicense(license);



				if (status != ActivateLicenseStatusEnum.LicenseActivate)

				{

					_log.InfoFormat("Licença não foi ativada. Removendo licença do banco com o guid {0}.", license.LicenseId);

					RemoveObsoleteLicense(license);

					return status;

				}



				_log.Info("Procurando nova licença");

				var newLicense = FindLastLicense();



				if (!(newLicense is null) && !(oldLicense is null))

				{

					if (!newLicense.LicenseId.Equals(oldLicense.LicenseId))

					{

						_log.Info("Removendo a antiga licença da base de dados.");

						RemoveObsoleteLicense(oldLicense);

					}

				}



				_log.Info("Licença foi ativada.");



				_log.Info("Iniciando processo de consistencia dos CNPJ cadastrados.");

				InsertNewCnpjControl(license);

				_log.Info("Finalizado processo de consistencia dos CNPJ cadastrados.");



				return ActivateLicenseStatusEnum.LicenseActivate;

			}

			catch (Exception ex)

			{

				_log.ErrorFormat("Erro salvar ao ativar a licença: {0}, ST: {1}", ex.Message, ex.StackTrace);

				RemoveObsoleteLicense(license);

				return ActivateLicenseStatusEnum.LicenseErrorOnActivate;

			}

		}



		/// <summary>
		/// Every branch returns through LogValidationReturn. The date argument drives the
		/// transmission check and the start of a new grace period, while expiry checks use
		/// DateTime.Now. Example: an enterprise that expired 10 days ago with
		/// GraceTimeForUnregistered "15" is still ValidCNPJ.
		/// </summary>
		public int ValidateCnpj(string cnpj, ProductCode productCode, DateTime date)

		{

			_log.Info("Iniciando processo de validação de CNPJ.");



			var license = FindLastLicense();

			if (license == null)

			{

				return LogValidationReturn(CnpjStatusEnum.ProductNotRegistered, "Não foi encontrada nenhuma licença no banco de dados.");

			}



			// Example: with LimitForValidation 30, 30 whole days since the last transmission still
			// passes, while 31 gives SendStatisticExpired.
			var lastTransmission = GetLastTransmission(license.LicenseId);

			// A missing transmission record yields DateTime.MinValue, which makes the elapsed days
			// far exceed the limit, so validation returns SendStatisticExpired.
			if (date.Subtract(lastTransmission).Days > license.LimitForValidation)

			{

				return LogValidationReturn(CnpjStatusEnum.SendStatisticExpired, "Período limite de envio entre estatísticas foi atingido.");

			}



			var product = FindProduct(productCode, license);

			if (product is null)

			{

				return LogValidationReturn(CnpjStatusEnum.ProductNotRegistered, $"Produto não está cadastrado na licença.");

			}



			var enterprise = GetEnterpriseByCnpj(product.Enterprises, cnpj);

			if (enterprise == null)

			{

				return ValidateCnpjNotRegister(license, cnpj, date);

			}



			// Grace days come from double.Parse on GraceTimeForUnregistered, so a non-numeric
			// value throws FormatException out of this method instead of yielding a status.
			if (!ContainDateForExpiration(enterprise.ExpireDate) && !ContainGraceTime(enterprise.ExpireDate, license))

			{

				return LogValidationReturn(CnpjStatusEnum.ExpiredLicense, "Licença expirou.");

			}



			return LogValidationReturn(CnpjStatusEnum.ValidCNPJ, "Licença valida.");

		}



		public string[] GetCnpjList(ProductCode productCode)

		{

			_log.Debug("Iniciando busca de CNPJs.");

			var license = FindLastLicense();

			if (license is null)

				return new string[0];



			var product = FindProduct(productCode, license);

			if (product is null)

				return new string[0];



			// Lists every enterprise of the product with no expiry filter, each encoded as an
			// encrypted CNPJ|date string; Distinct drops entries whose encoded strings are equal.
			var ret = product.Enterprises.Select(x => PrepareCnpjExpirationDate(x.Identification, x.ExpireDate)).Distinct().ToArray();

			_log.Debug("Finalizado busca de CNPJs.");

			return ret;

		}



		public string[] GetValidCnpjList(ProductCode productCode)

		{

			_log.Debug("Iniciando busca de CNPJs validos.");



			var license = FindLastLicense();

			if (license is null)

				return new string[0];



			var product = FindProduct(productCode, license);

			if (product is null)

				return new string[0];



			var lastTransmission = GetLastTransmission(license.LicenseId);

			// This is the same transmission limit as in ValidateCnpj, but measured from
			// DateTime.Now; a lapse yields an empty list rather than a status.
			if (DateTime.Now.Subtract(lastTransmission).Days > license.LimitForValidation)

				return new string[0];



			// Keeps enterprises not yet expired or still inside the grace period; unlike
			// GetCnpjList there is no Distinct, so repeats stay.
			var cnpjs = product.Enterprises

						.Where(x => ContainDateForExpiration(x.ExpireDate)

							|| ContainGraceTime(x.ExpireDate, license))

						.Select(x => PrepareCnpjExpirationDate(x.Identification, x.ExpireDate)).ToArray();



			_log.Debug("Finalizado busca de CNPJs validos.");

			return cnpjs;

		}



		public string GetGraceTime()

		{

			_log.Debug("Iniciando busca por tempo de carencia.");



			var license = FindLastLicense();

			if (license is null)

				return string.Empty;



			var graceTime = string.IsNullOrEmpty(license.GraceTimeForUnregistered)

						? string.Empty : Encryption.Encrypt(GraceTimeKey, license.GraceTimeForUnregistered);



			_log.Debug("Finalizado busca por tempo de carencia.");

			return graceTime;

		}



		public LicenseDetailsVO GetLicenseDetails()

		{

			_log.Info("Iniciado busca dos detalhes da Licença.");



			var licenseSecretary = FindLastLicense();

			if (licenseSecretary is null)

				return null;



			var licenseVO = new LicenseDetailsVO()

			{

				Name = licenseSecretary.Name,

				LimitForValidation = licenseSecretary.LimitForValidation.ToString(),

				GraceTime = licenseSecretary.GraceTimeForUnregistered,

				Products = new List<LicenseProductsDetailsVO>()

			};



			// Builds one detail row per enterprise of each product; LicenseType "1" shows as CNPJ,
			// and any other value, null included, shows as Volume.
			foreach (var product in licenseSecretary.Products)

				licenseVO.Products.AddRange(product.Enterprises.Select(x => new LicenseProductsDetailsVO()

				{

					CNPJ = x.Identification,

					ExpireDate = x.ExpireDate,

					Product = (ProductCode)product.Code,

					LicenseType = (x.LicenseType == "1" ? "CNPJ" : "Volume")

				}));



			_log.Info("Realizada busca dos detalhes da Licença.");

			return licenseVO;

		}



		public void RemoveObsoleteLicense(LicenseVO license)

		{

			_licenseDAO.RemoveObsoleteLicense(license);

		}



		/// <summary>
		/// Returns null only when no XML is stored. TryDeserialize makes six attempts with 300 ms
		/// pauses, about 1.5 s in all. If all six fail, a seventh attempt runs without a catch, so
		/// its exception reaches the caller.
		/// </summary>
		private LicenseVO FindLastLicense()

		{

			var xml = _licenseDAO.FindLastXmlLicense();



			if (string.IsNullOrEmpty(xml))

			{

				_log.Debug("Tentativa de encontrar a última Licença na base de dados não retornou resultados.");

				return null;

			}



			var licenseDecrypted = Encryption.DecryptLicense(xml);



			var license = TryDeserialize(licenseDecrypted, 0);

			if (!(license is null))

			{

				return license;

			}



			return Serializer.DeserializeXML<LicenseVO>(licenseDecrypted);

		}



		private LicenseVO TryDeserialize(string licenseDecrypted, int count)

		{

			try

			{

				return Serializer.DeserializeXML<LicenseVO>(licenseDecrypted);

			}

			catch (Exception)

			{

				if (count == 5)

					return null;



				Thread.Sleep(300);



				return TryDeserialize(licenseDecrypted, count + 1);

			}

		}



		/// <summary>
		/// Collects each distinct identification, across all products, that is missing from the
		/// control list, and inserts it encrypted with a fixed start date.
		/// </summary>
		private void InsertNewCnpjControl(LicenseVO license)

		{

			var cnpjControl = _licenseDAO.GetAllCnpjControl();

			var cnpjLicense = license.Products

				.SelectMany(x => x.Enterprises.Where(y => !cnpjControl.Contains(y.Identification)))

				.Select(x => x.Identification)

				.Distinct().ToList();



			// If GetGraceTime later returns this date, ValidateCnpjNotRegister writes no new row
			// and checks 1900-01-01 plus the grace days, e.g. 30, which is long past, so the
			// result is NotRegisteredCNPJ.
			var date = new DateTime(1900, 1, 1);



			foreach (var cnpj in cnpjLicense)

			{

				_licenseDAO.InsertCNPJGraceTime(Encryption.Encrypt(EncryptionKey, cnpj), date);

			}

		}



		/// <summary>
		/// Only the first product is used, both for the request and to pick the proxy. The steps
		/// run as build and serialize, configure the proxy, then call. A null reply gives
		/// LicenseErrorInvokingWebService; ResponseCode 100 with an activation response stores the
		/// token and gives LicenseActivate.
		/// </summary>
		private ActivateLicenseStatusEnum SendSucessActiveLicense(LicenseVO license)

		{

			_log.Info("Criando CrossTalkMessage para envio ao webservice");



			var product = license.Products.FirstOrDefault();

			if (product is null)

				return ActivateLicenseStatusEnum.LicenseWithoutProducts;



			var crossTalkMessage = CreateCrossTalkMessageObjects(license, product);

			if (crossTalkMessage is null)

				return ActivateLicenseStatusEnum.LicenseErrorCreatingCrosstalk;



			var xml = Serializer.Serialize(crossTalkMessage);

			_log.Debug("Enviando o xml de CrossTalk para ativação.");

			if (CreateProxy((ProductCode)product.Code) == ActivateLicenseStatusEnum.LicenseErrorProxyNotFound)

				return ActivateLicenseStatusEnum.LicenseErrorProxyNotFound;



			var ret = ActivateLicense(xml);

			if (ret is null)

				return ActivateLicenseStatusEnum.LicenseErrorInvokingWebService;



			_log.InfoFormat("Fim do processo de ativação da licença pelo WebService.");



			// A reply without a header gives LicenseNotActivate. With a header but no approval,
			// CrossTalkBody.EFormsResponse.Message is read without null checks.
			if (!(ret.CrossTalkHeader is null))

			{

				if (ret.CrossTalkHeader.ResponseCode.Equals(100)

					&& !(ret.CrossTalkBody.LicenseActivationResponse is null))

				{

					_log.Debug("Licença aprovada.");



					var licenseActivationResponse = ret.CrossTalkBody.LicenseActivationResponse;



					_log.Debug("Atualizando Token.");

					_licenseDAO.UpdateLicenseToken(licenseActivationResponse.LicenseGuid, licenseActivationResponse.Token);

					_log.Debug("Token atualizado.");



					return ActivateLicenseStatusEnum.LicenseActivate;

				}



				_log.DebugFormat("Licença não foi ativada: Codigo: {0} Descrição: {1}, Observação: {2}",

						  ret.CrossTalkBody.EFormsResponse.Message.Code,

						  ret.CrossTalkBody.EFormsResponse.Message.Description,

						  ret.CrossTalkBody.EFormsResponse.Message.Observation);



				switch ((MessageCodeEnum)ret.CrossTalkBody.EFormsResponse.Message.Code)

				{

					case MessageCodeEnum.LicenseNotFound:

						return ActivateLicenseStatusEnum.LicenseNotFound;



					case MessageCodeEnum.LicenseAlreadyActive:

						return ActivateLicenseStatusEnum.LicenseAlreadyActive;



					case MessageCodeEnum.LicensePendingOrCancelled:

						return ActivateLicenseStatusEnum.LicensePendingOrCancelled;



					case MessageCodeEnum.LicenseExpired:

						return ActivateLicenseStatusEnum.LicenseExpired;



					default:

						return ActivateLicenseStatusEnum.LicenseNotActivate;

				}

			}



			_log.Debug("Objeto de CrossTalkMessage não carregou. Não foi possivel aprovar a licença.");

			return ActivateLicenseStatusEnum.LicenseNotActivate;

		}



		/// <summary>
		/// EnterpriseId is the first enterprise's identification and Token is the first non-null
		/// entry of Tokens, or null when there is none. A null Tokens list throws and is caught
		/// like an empty enterprise list.
		/// </summary>
		private CrossTalkMessage CreateCrossTalkMessageObjects(LicenseVO license, Product product)

		{

			try

			{

				// A product with no enterprises throws here, and the exception is turned into a
				// null return, which the caller reports as LicenseErrorCreatingCrosstalk.
				var cnpj = product.Enterprises.FirstOrDefault().Identification;



				return new CrossTalkMessage()

				{

					CrossTalkBody = new CrossTalkBody()

					{

						LicenseActivation = new LicenseActivation()

						{

							StatisticID = 0,

							LicenseGuid = license.LicenseId

						}

					},

					CrossTalkHeader = new CrossTalkHeader()

					{

						ProcessCode = (int)ProcessCodeEnum.ActivateLicense,

						MessageType = (int)MessageTypeEnum.License,

						ExchangePattern = (byte)ExchangePatternEnum.Request,

						ResponseCode = (byte)0,

						ContentType = "text/xml",

						EnterpriseId = cnpj,

						Token = license.Tokens.FirstOrDefault(x => x != null),

						DateTime = DateTime.Now

					}

				};

			}

			catch (Exception ex)

			{

				_log.ErrorFormat("Erro ao realizar a montagem do Crosstalk: {0}, ST: {1}", ex.Message, ex.StackTrace);

				return null;

			}

		}



		/// <summary>
		/// The URL is reread from the registry on every call. Any exception, from the web call or
		/// from deserializing the reply, is logged and turned into null, which the caller reports
		/// as LicenseErrorInvokingWebService.
		/// </summary>
		private CrossTalkMessage ActivateLicense(string msg)

		{

			try

			{

				string result = string.Empty;



				_webServer.Url = RegistryUtil.GetServerUrl();



				try

				{

					result = _webServer.DoOperation(msg);

				}

				catch (Exception ex)

				{

					_log.ErrorFormat("Erro ao tentar ativar a licença {0}", ex.Message);



					throw ex;

				}



				return Serializer.DeserializeXML<CrossTalkMessage>(result);

			}

			catch (WebException ex)

			{

				_log.ErrorFormat("Erro ao invocar o Web Service na ativação da Licença: {0}, ST: {1}", ex.Message, ex.StackTrace);

				return null;

			}

			catch (Exception ex)

			{

				_log.ErrorFormat("Erro ao invocar o Web Service na ativação da Licença: {0}, ST: {1}", ex.Message, ex.StackTrace);

				return null;

			}

		}



		/// <summary>
		/// With no connector row or no proxy server, Proxy is cleared and the call goes direct.
		/// Otherwise the stored user, password and domain are used when authentication is on, or
		/// default credentials when it is off. Any exception gives LicenseErrorProxyNotFound, which
		/// aborts activation.
		/// </summary>
		private ActivateLicenseStatusEnum CreateProxy(ProductCode product)

		{

			try

			{

				_log.Debug("Verificando existencia de conexão proxy.");

				var connection = _licenseDAO.GetConnectorProxy(product);

				if (connection == null)

				{

					_webServer.Proxy = null;

					// LicenseActivate here only means that no proxy error occurred. The caller
					// checks for LicenseErrorProxyNotFound alone.
					return ActivateLicenseStatusEnum.LicenseActivate;

				}



				_log.Debug("Criando proxy com o xml encontrado");

				if (!connection.HasProxyServer())

				{

					_webServer.Proxy = null;

					return ActivateLicenseStatusEnum.LicenseActivate;

				}



				// Address and Port are joined as "address:port", e.g. proxy and 8080 give
				// "proxy:8080". The false argument means local addresses are not bypassed.
				var myProxy = new WebProxy(string.Format("{0}:{1}", connection.Address, connection.Port), false);



				if (connection.UsingAutentication())

				{

					myProxy.Credentials = new NetworkCredential(connection.UserName, connection.Password, connection.Domain);

				}

				else

				{

					myProxy.Credentials = null;

					myProxy.UseDefaultCredentials = true;

				}



				_webServer.Proxy = myProxy;



				return ActivateLicenseStatusEnum.LicenseActivate;

			}

			catch (Exception ex)

			{

				_log.ErrorFormat("Erro ao criar conexão proxy.\nErro: {0}", ex.Message);

				return ActivateLicenseStatusEnum.LicenseErrorProxyNotFound;

			}

		}



		private int LogValidationReturn(CnpjStatusEnum validation, string message)

		{

			_log.Info("Validação para este CNPJ: " + message);

			return (int)validation;

		}



		private Product FindProduct(ProductCode productCode, LicenseVO license)

		{

			try

			{

				return license.Products.FirstOrDefault(t => t.Code == (byte)productCode);

			}

			catch (NullReferenceException)

			{

				_log.Error("Erro ao buscar produto. Nenhuma licença ou produto encontrados.");

				return null;

			}

			catch (Exception ex)

			{

				_log.ErrorFormat("Erro ao encontrar produto com o código: {0}.\nErro: {1}", productCode, ex.Message);

				return null;

			}

		}



		/// <summary>
		/// Adds the grace days to the date and compares calendar dates inclusively. A date 12 days
		/// ago with grace "10" ends 2 days ago and fails, while grace "12" ends today and passes.
		/// </summary>
		private bool ContainGraceTime(DateTime date, LicenseVO license)

		{

			var graceTime = date.AddDays(double.Parse(license.GraceTimeForUnregistered));

			return graceTime.Date >= DateTime.Now.Date;

		}



		private bool ContainDateForExpiration(DateTime expireDate)

		{

			return expireDate.Date >= DateTime.Now.Date;

		}



		/// <summary>
		/// The exact match compares against the input stripped by RemoverCarEspCNPJ. Failing that,
		/// LicenseType "2" entries match on the first eight characters of the raw input:
		/// 12345678000199 matches a type-2 entry 12345678000270. Inputs shorter than eight
		/// characters then throw ArgumentOutOfRangeException.
		/// </summary>
		private Enterprise GetEnterpriseByCnpj(List<Enterprise> enterprises, string cnpj)

		{

			var enterprise = enterprises.FirstOrDefault(x => x.Identification == cnpj.RemoverCarEspCNPJ());

			if (!(enterprise is null))

			{

				return enterprise;

			}



			var validateCnpjFistOnly = enterprises.Where(x => x.LicenseType.Equals("2")).ToList();

			if (validateCnpjFistOnly.Count == 0)

				return null;



			enterprise = validateCnpjFistOnly.FirstOrDefault(x => cnpj.Substring(0, 8).Equals(x.Identification.Substring(0, 8)));



			return enterprise;

		}



		/// <summary>
		/// Grace "0" rejects at once. Otherwise the grace start is looked up by encrypted CNPJ, and
		/// MinValue means none, so the given date is inserted. If the insert fails, the code waits
		/// 5 s and rereads, rethrowing only when nothing is found. The CNPJ is valid while start
		/// plus grace days is today or later.
		/// </summary>
		private int ValidateCnpjNotRegister(LicenseVO license, string cnpj, DateTime date)

		{

			lock (thisLock)

			{

				if (license.GraceTimeForUnregistered.Equals("0"))

				{

					return LogValidationReturn(CnpjStatusEnum.NotRegisteredCNPJ, "CNPJ não cadastrado na licença.");

				}



				var gracetime = _licenseDAO.GetGraceTime(Encryption.Encrypt(EncryptionKey, cnpj));



				if (gracetime == DateTime.MinValue)

				{

					try

					{

						_licenseDAO.InsertCNPJGraceTime(Encryption.Encrypt(EncryptionKey, cnpj), date);

					}

					catch (Exception ex)

					{

						_log.Info("Ocorreu um erro ao salvar um novo CNPJ na base. Verificando novemente a base de dados.");



						Thread.Sleep(5000);

						var dateNow = _licenseDAO.GetGraceTime(Encryption.Encrypt(EncryptionKey, cnpj));

						if (dateNow == DateTime.MinValue)

						{

							throw ex;

						}

						else

						{

							date = dateNow;

						}

					}

				}

				else

				{

					date = gracetime;

				}



				if (ContainGraceTime(date, license))

				{

					return LogValidationReturn(CnpjStatusEnum.ValidCNPJ, "Licença valida.");

				}



				return LogValidationReturn(CnpjStatusEnum.NotRegisteredCNPJ, "CNPJ não cadastrado na licença.");

			}

		}



		/// <summary>
		/// Pads the identification with leading zeros to 14 characters, joins it to the expiry as
		/// yyyy-MM-dd with a pipe, and encrypts the result; a 13-digit identification gains one
		/// zero.
		/// </summary>
		private string PrepareCnpjExpirationDate(string identification, DateTime expireDate)

		{

			string cnpj = identification.PadLeft(14, '0');

			string ret = $"{cnpj}|{expireDate.ToString("yyyy-MM-dd")}";



			ret = Encryption.Encrypt(GraceTimeKey, ret);

			return ret;

		}



		/// <summary>
		/// No stored value gives MinValue. Otherwise the decrypted text is parsed, and a parse
		/// failure is rethrown wrapped with that text, so it escapes ValidateCnpj and
		/// GetValidCnpjList.
		/// </summary>
		private DateTime GetLastTransmission(Guid licenseId)

		{

			var encrypt = _licenseDAO.GetLastTransmission(licenseId);

			_log.InfoFormat("Data criptografada encontrada: {0}", encrypt);



			if (string.IsNullOrEmpty(encrypt))

				return DateTime.MinValue;

			var dateString = Encryption.Decrypt(EncryptionKey, encrypt);



			try

			{

				return dateString.ToDateFormat();

			}

			catch (Exception ex)

			{

				throw new Exception(String.Format("Falha ao converter '{0}' em formato data.", dateString), ex);

			}

		}

	}

}
