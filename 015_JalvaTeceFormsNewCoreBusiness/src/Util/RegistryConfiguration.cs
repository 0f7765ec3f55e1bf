using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Util
{
	/// <summary>
	/// Controla as configurações lidas do registry
	/// </summary>
	public class RegistryConfiguration
	{
		/// <summary>
		/// Retorna a instancia do singleton
		/// </summary>
		public static RegistryConfiguration Instance
		{
			get
			{
				if (_instance == null)
					_instance = new RegistryConfiguration();
				return _instance;
			}
		}

		#region Campos com as chaves de registry setadas nos Services

		private static readonly string VirtualKey =
			DomainHelper.Instance.VirtualPath + @"\Connector";
		private static readonly string RegPathWorkFolder = "PathWorkFolder";
		private static readonly string RegVersion = "Version";
		private static readonly string RegShortMemory = "ShortMemory";
		private static readonly string RegIsSELDERIX = "Selderix";
		private static readonly string RegSaveLogDocMessageFolder = "SaveLogDocMessageFolder";
		private static readonly string RegProvider = "Provider";
		private static readonly string RegIsDataCenter = "IsDataCenter";
		private static readonly string RegUseSSL3 = "UseSSL3";
		private static readonly string RegAlertEmailAddress = "AlertEmailAddress";
		private static readonly string RegEmailAccountID = "EmailAccountID";
		private static readonly string ColdVirtualKey =
			DomainHelper.Instance.VirtualPath + @"\Cold";
		private static readonly string RegColdFileSaveDirectory = "FileSaveDirectory";
		private static readonly string RegColdForceLocal = "ForceLocal";
		private static readonly string RegColdFileGeneratorDirectory = "ColdFileGeneratorDirectory";

		#endregion

		#region Campos com as chaves de registry setadas nos Instaladores.

		private static readonly string FormsVirtualKey =
			@"Software\JalvaTec\DCSServer\FileBoxes";
		private static readonly string RegFormsFolder = @"eFormsXML";

		private static readonly string ConnectorVirtualKey =
			DomainHelper.Instance.VirtualKeyPartial + DomainHelper.AddDomainToVirtualKey("JalvaTec eForms Connector");
		private static readonly string EntryDocumentsVirtualKey =
			DomainHelper.Instance.VirtualKeyPartial + DomainHelper.AddDomainToVirtualKey("JalvaTec eForms Entry");
		private static readonly string RegEntryFolder = "InstallLocation";

		private static readonly string PathColdVirtualKey =
			DomainHelper.Instance.VirtualKeyPartial + DomainHelper.AddDomainToVirtualKey("JalvaTec eForms Cold");
		private static readonly string RegColdFolder = "InstallLocation";
		private static readonly string RegConnectorFolder = "InstallLocation";

		private static readonly string ConnectorStatusVisibleKey = "ConnectorStatusVisible";
		private static readonly string URLRedirectKey = "URLRedirect";

		private static readonly string XmlImportVirtualKey =
		  @"Software\JalvaTec\eForms\XmlImportService";
		private static readonly string RegXmlImportPath = "InstallLocation";

		private static readonly string XmlImportVirtualConferenceKey =
		  @"SOFTWARE\Microsoft\Conferencing\XmlImportService";
		private static readonly string RegXmlImportEnable = "Enable";

		private static readonly string GSLibVirtualKey = DomainHelper.Instance.VirtualPath + @"\gslib";
		private static readonly string RegGs_Path = "gs_path";
        private static readonly string RegGs_EmbedFonts = "EmbedFonts";
        #endregion

		#region Campos de membros internos para cada instalação

		private static string _PathWorkFolder = "";
		private static string _SaveLogDocMessageFolder = "";
		private static string _FormsFolder = "";
		private static string _Version = "";
		private static string _VersionThirdLevel = "";
		private static string _ColdVersion = "";
		private static string _ColdFileSaveDirectory = "";
		private static string _ColdForceLocal = "";
		private static string _ColdFileGeneratorDirectory = "";
		private static string _ConnectorFolder = "";
		private static string _EntryDocumentsFolder = "";
		private static string _ColdFolder = "";
		private static string _ColdWebFolder = "";
		private static string _ConnectorStatusVisible = "";
		private static string _ShortMemory = "False";
		private static IDictionary<long, string> _ConnectorAddressByControlIds = new Dictionary<long, string>();
		private static string _installLocation = "";
		private static string _installLocationEntry = "";
		private static string _installLocationCold = "";
		private static string _XmlImportEnable = "False";
		private static string _XmlImportPath = "";
		private static bool _isSELDERIX = false;
		private static string _urlRedirect = "";
		private static string _alertEmailAddress;
		private static long _emailAccountID = -1;
		private static DBProvidersEnum _provider;
		private static string _isDataCenter = "";
		private static bool _useSSL3 = false;
		private static string _GSWINCPath = "";
        private static string _GsEmbedFonts = "";
        #endregion

        private static RegistryConfiguration _instance;

        static RegistryConfiguration()
        {
			try
			{
                // The gslib key is optional. When it is absent, GSWINCPath and GsEmbedFonts stay
                // empty.
                var gslibKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(GSLibVirtualKey, false);
                if (gslibKey != null)
                {
                    // An empty gs_path still yields "gswinc.exe", a bare file name with no folder.
                    _GSWINCPath = System.IO.Path.Combine(gslibKey.GetValue(RegGs_Path, "").ToString(), "gswinc.exe");
                    _GsEmbedFonts = gslibKey.GetValue(RegGs_EmbedFonts, "").ToString();
		}

				var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(VirtualKey, false);

				// This value has no default, so a missing value or a missing Connector key throws
				// here and nothing below is read.
				_PathWorkFolder = key.GetValue(RegPathWorkFolder).ToString();
				_Version = key.GetValue(RegVersion, "").ToString();

				string[] versionSplit = _Version.Split('.');
				if (versionSplit.Length > 2)
					_VersionThirdLevel = versionSplit[0] + "." + versionSplit[1] + "." + versionSplit[2];
				else
				{
					_VersionThirdLevel = string.Empty;
				}

				_ShortMemory = key.GetValue(RegShortMemory, "").ToString();

				// This is stored as text and parsed only in IsDataCenter, so a bad value cannot
				// abort the constructor.
				_isDataCenter = key.GetValue(RegIsDataCenter, "false").ToString();
				// bool.Parse throws on anything other than true/false, in any case, which aborts
				// every read below.
				_isSELDERIX = bool.Parse(key.GetValue(RegIsSELDERIX, "false").ToString());

				_urlRedirect = key.GetValue(URLRedirectKey, "").ToString();

				// Provider has no default. A missing or non-numeric value throws and leaves the
				// provider at the enum's zero value.
				_provider = (DBProvidersEnum)Convert.ToInt32(key.GetValue(RegProvider).ToString());

				_useSSL3 = bool.Parse(key.GetValue(RegUseSSL3, "false").ToString());

				// -1 is the value when EmailAccountID is absent.
				_emailAccountID = long.Parse(key.GetValue(RegEmailAccountID, "-1").ToString());

				// This inner try keeps a failure in the alert address from aborting the remaining
				// reads.
				try
				{
					string emailAlert = key.GetValue(RegAlertEmailAddress, "").ToString();
					// Several addresses are separated by ';', and each is trimmed before it is
					// checked.
					string[] emails = emailAlert.Split(';');
					bool allEmailsValid = true;
					foreach (string email in emails)
					{
						if (!JalvaTec.Util.uUtil.CheckEMail(email.Trim()))
						{
							allEmailsValid = false;
							break;
						}
					}
					// The whole list is kept only when every entry passes. Otherwise
					// AlertEmailAddress stays null, not empty.
					if (allEmailsValid)
						_alertEmailAddress = emailAlert;
				}
				catch { }

				_SaveLogDocMessageFolder = key.GetValue(RegSaveLogDocMessageFolder, "").ToString();

				// The default is the text "true". It is exposed as a string, not parsed.
				_ConnectorStatusVisible = key.GetValue(ConnectorStatusVisibleKey, "true").ToString();

				var keyCold = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ColdVirtualKey, false);

				// The Cold key is optional. Without it, all four Cold values are empty.
				_ColdVersion = (keyCold == null) ? "" : keyCold.GetValue(RegVersion, "").ToString();
				_ColdFileSaveDirectory = (keyCold == null) ? "" : keyCold.GetValue(RegColdFileSaveDirectory, "").ToString();
				_ColdForceLocal = (keyCold == null) ? "" : keyCold.GetValue(RegColdForceLocal, "").ToString();
				_ColdFileGeneratorDirectory = (keyCold == null) ? "" : keyCold.GetValue(RegColdFileGeneratorDirectory, "").ToString();

				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(FormsVirtualKey, false);
				_FormsFolder = (key == null)? "" :key.GetValue(RegFormsFolder, "").ToString();
				
				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ConnectorVirtualKey, false);
				_installLocation = (key == null) ? "" : key.GetValue(RegConnectorFolder, "").ToString();
				// The suffix is appended even when no install location was found, giving
				// "\Connector\Connector Service".
				_ConnectorFolder = _installLocation + @"\Connector\Connector Service";

				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(EntryDocumentsVirtualKey, false);
				_installLocationEntry = (key == null) ? "" : key.GetValue(RegEntryFolder, "").ToString();
				// This folder is built from _installLocation, not from _installLocationEntry.
				_EntryDocumentsFolder = _installLocation + @"\Connector\Entry Documents Service";

				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(XmlImportVirtualKey, false);
				_XmlImportPath = (key == null) ? "" : key.GetValue(RegXmlImportPath, "").ToString();
				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(XmlImportVirtualConferenceKey, false);
				// This value is compared as an exact string in XmlImportEnable.
				_XmlImportEnable = (key == null) ? "" : key.GetValue(RegXmlImportEnable, "").ToString();


				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathColdVirtualKey, false);
				_installLocationCold = (key == null) ? "" : key.GetValue(RegColdFolder, "").ToString();
				// This folder is built from _installLocation, while ColdWebFolder below uses the
				// Cold install location.
				_ColdFolder = _installLocation + @"\Cold\Cold Processor Service";
				_ColdWebFolder = System.IO.Path.Combine(_installLocationCold, "ColdWeb");
			}
			catch {}
        }

		#region Properties

		/// <summary>
		/// Verifica se o ambiente eForms está apontando para o datacenter.
		/// </summary>
		public bool IsDataCenter
		{
			get
			{
				try
				{
					// Any value that does not parse, including an empty one, reads as false.
					return Boolean.Parse(_isDataCenter.ToLower());
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Verifica se o ambiente cold está apontado para o filesave local, ao invéz do remoto.
		/// </summary>
		public bool ColdForceLocal
		{
			get
			{
				try
				{
					// Empty or unparsable values read as false, so local saving happens only for
					// an explicit true.
					return Boolean.Parse(_ColdForceLocal.ToLower());
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Verifica o provedor do Banco de Dados.
		/// </summary>
		public DBProvidersEnum Provider
		{
			get
			{
				return _provider;
			}
		}

		/// <summary>
		/// Pasta onde está instalado o Cliente eForms
		/// </summary>
		public string InstallLocation
		{
			get
			{
				return _installLocation;
			}
		}
		/// <summary>
		/// Pasta onde está instalado o Conector
		/// </summary>
		public string ConnectorFolder
		{
			get
			{
				return _ConnectorFolder;
			}
		}

		/// <summary>
		/// Pasta onde está instalado o serviço Entry Documents
		/// </summary>
		public string EntryDocumentsFolder
		{
			get
			{
				return _EntryDocumentsFolder;
			}
		}

		/// <summary>
		/// Pasta onde está instalado o Processador Cold
		/// </summary>
		public string ColdFolder
		{
			get
			{
				return _ColdFolder;
			}
		}

		/// <summary>
		/// Pasta onde está instalado o WebCold
		/// </summary>
		public string ColdWebFolder
		{
			get
			{
				return _ColdWebFolder;
			}
		}

		/// <summary>
		/// Folder para salvar e localizar os arquivos gerados pelo Cold
		/// </summary>
		public string ColdFileGeneratorDirectory
		{
			get
			{
				return _ColdFileGeneratorDirectory;
			}
		}

		/// <summary>
		/// Folder que o conector e entrydocuments service acessa para ler os documentos recebidos
		/// </summary>
		public string PathWorkFolder
		{
			get
			{
				return _PathWorkFolder;
			}
		}

		/// <summary>
		/// Returns true only when the stored value parses as true. Empty or invalid values give
		/// false.
		/// </summary>
		public bool ShortMemory
		{
			get
			{
				try
				{
					if (!string.IsNullOrEmpty(_ShortMemory))
						return Boolean.Parse(_ShortMemory.ToLower());
					else
						return false;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Verifica se o eForms instalado é um ambiente da SELDERIX.
		/// </summary>
		public bool IsSELDERIX
		{
			get
			{
				return _isSELDERIX;
			}
		}

		/// <summary>
		/// Redirecionamento do Site E-forms.
		/// </summary>
		public string UrlRedirect
		{
			get
			{
				return _urlRedirect;
			}
		}

		/// <summary>
		/// Pasta com todos os documentos eForms Validados.
		/// </summary>
		public string FormsFolder
		{
			get
			{
				return _FormsFolder;
			}
		}
		/// <summary>
		/// Retorna a versão do sistema
		/// </summary>
		public string SystemVersion
		{
			get
			{
				return _Version;
			}
		}

		/// <summary>
		/// Retorna a versão sem as milésimas de versão
		/// Exemplo:
		/// RegistryConfiguration.Instance.SystemVersion = "4.4.1.0";
		/// RegistryConfiguration.Instance.VersionThirdLevel = "4.4.1";
		/// </summary>
		public string VersionThirdLevel
		{
			get
			{
				return _VersionThirdLevel;
			}
		}
		/// <summary>
		/// Retorna a versão do sistema do Cold
		/// </summary>
		public string SystemVersionCold
		{
			get
			{
				return _ColdVersion;
			}
		}

		/// <summary>
		/// Status de exibição do ícone do Conector
		/// </summary>
		public string ConnectorStatusVisible
		{
			get
			{
				return _ConnectorStatusVisible;
			}
		}

		/// <summary>
		/// Pasta onde o Conector salva as mensagens originais dos documentos
		/// </summary>
		public string SaveLogDocMessageFolder
		{
			get
			{
				return _SaveLogDocMessageFolder;
			}
		}

		/// <summary>
		/// Verifica se o serviço de importação xml está habilitado para importar documentos eForms para eg ibm, pasta xmlimport.
		/// </summary>
		public bool XmlImportEnable
		{
			get
			{
				// Enabled only when the stored value matches one of these two strings exactly,
				// case included. Any other value, including empty, means disabled.
				if (_XmlImportEnable == "fjroTP+D6GtWeH0ZbCKzag==" || _XmlImportEnable == "L2s433GW3p6swGD2n/Rhmw==")
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Pasta onde serão importados documentos eForms para eg ibm, pasta xmlimport;
		/// </summary>
		public string XmlImportPath
		{
			get
			{
				return _XmlImportPath;
			}
		}

		/// <summary>
		/// Verifica se a forma de salvar o PDF tem que ser com pastas de dezena, centena e milhar.
		/// </summary>
		public bool ColdUseNewService
		{
			get
			{
				try
				{
					// The new folder layout is used whenever a Cold FileSaveDirectory is
					// configured, whatever its content.
					return !string.IsNullOrEmpty(ColdFileSaveDirectory);
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Pasta para salvar o PDF com divisão em pasta de dezena, centena e milhar.
		/// </summary>
		public string ColdFileSaveDirectory
		{
			get
			{
				return _ColdFileSaveDirectory;
			}
		}

		/// <summary>
		/// Verfica se a dll de e-mail deve utilizar o SSL na versão 3.
		/// </summary>
		public bool UseSSL3
		{
			get
			{
				return _useSSL3;
			}
		}

		/// <summary>
		/// Retorna o email definido para envio de alertas uperantais. (Pool Vazio, Processador Cold inativo ou ficando lento, etc).
		/// </summary>
		public string AlertEmailAddress
		{
			get
			{
				return _alertEmailAddress;
			}
		}

		/// <summary>
		/// Código da Conta de E-Mail 
		/// </summary>
		public long EmailAccountID
		{
			get
			{
				return _emailAccountID;
			}
		}

		/// <summary>
		/// Caminho do executável gswinc da GS.
		/// </summary>
		public string GSWINCPath
		{
			get { return _GSWINCPath; }
		}

        public string GsEmbedFonts
        {
            get { return _GsEmbedFonts; }
        }

        #endregion

        #region Métodos Publicos

        /// <summary>
        /// Recupera o endereço do Conector por controlId.
        /// </summary>
        public string GetConnectorAddress(long instanceControlId)
        {
            // Results are cached per control id for the life of the process. A registry change
            // needs a restart to be seen.
            try
            {
                if (!_ConnectorAddressByControlIds.ContainsKey(instanceControlId))
                {
                    var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(VirtualKey, false);

                    // The value name is the prefix plus the id. For example, id 3 reads
                    // "ConnectorAddress3", and a missing value gives "localhost".
                    var address =  key.GetValue("ConnectorAddress" + instanceControlId.ToString(), "localhost").ToString();

                    _ConnectorAddressByControlIds[instanceControlId] = address;
                }
                return _ConnectorAddressByControlIds[instanceControlId];
            }
            catch
            {
                // On failure "localhost" is returned but not cached, so the next call tries the
                // registry again.
                return "localhost";
            }
        }
        #endregion
    }
}
