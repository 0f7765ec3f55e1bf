/*
 * Reads installation and runtime settings from the local machine registry once, in the static
 * constructor, into static fields. It exposes them through read-only instance properties reached
 * via the lazily created Instance object. Key paths are assembled at type initialization, several
 * from the domain manager's virtual path or partial virtual key, and most value reads fall back to
 * a default when the value is missing. Every read sits in one try block with an empty catch, so a
 * failure at any step leaves all later fields at their initial values. Only GetConnectorAddress
 * reads the registry after initialization, caching each answer per control id.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.Services.Util
{
    public class RegConfig
    {
        #region CONSTANTES - ROOT

        /// <summary>
        /// Main settings key, opened under HKEY_LOCAL_MACHINE like every key here; it holds the
        /// work folder, versions, provider, flags, alert settings and the per-instance connector
        /// addresses.
        /// </summary>
        static readonly string VirtualKey = JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + @"\Connector";
        static readonly string RegPathWorkFolder = "PathWorkFolder";
        static readonly string RegVersion = "Version";
        static readonly string RegPatchVersion = "Patch_TORRELIO_e-Forms_Connector";
        static readonly string RegShortMemory = "ShortMemory";
        static readonly string RegIsSELDERIX = "Selderix";
        static readonly string RegSaveLogDocMessageFolder = "SaveLogDocMessageFolder";
        static readonly string RegProvider = "Provider";
        static readonly string RegIsDataCenter = "IsDataCenter";
        static readonly string RegUseSSL3 = "UseSSL3";
        static readonly string RegAlertEmailAddress = "AlertEmailAddress";
        static readonly string RegEmailAccountID = "EmailAccountID";

        #endregion

        #region CONSTANTES - COLD
        /// <summary>
        /// Optional key: when it is absent, the four Cold fields become empty strings instead of
        /// stopping initialization.
        /// </summary>
        static readonly string ColdVirtualKey = JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + @"\Cold";
        static readonly string RegColdFileSaveDirectory = "FileSaveDirectory";
        static readonly string RegColdForceLocal = "ForceLocal";
        static readonly string RegColdFileGeneratorDirectory = "ColdFileGeneratorDirectory";


        #endregion

        #region CONSTANTES - FORMS

        /// <summary>
        /// Fixed path that does not go through the domain manager, unlike the keys built from
        /// VirtualPath or VirtualKeyPartial.
        /// </summary>
        static readonly string FormsVirtualKey = @"Software\JalvaTec\DCSServer\FileBoxes";
        static readonly string RegFormsFolder = "eFormsXML";
        static readonly string RegFormsFolderPDF = "eFormsCopyPDF";

        #endregion

        #region CONSTANTES - INSTANCIA / INIT / DESC

        /// <summary>
        /// Each of these four keys joins the domain manager's partial virtual key with a name
        /// passed through AddDomainToVirtualKey. Each is read only for its InstallLocation value.
        /// </summary>
        static readonly string ConnectorVirtualKey = JalvaTec.Util.Manager.DomainManager.Instance().VirtualKeyPartial + JalvaTec.Util.Manager.DomainManager.AddDomainToVirtualKey("JalvaTec eForms Connector");
        static readonly string EntryDocumentsVirtualKey = JalvaTec.Util.Manager.DomainManager.Instance().VirtualKeyPartial + JalvaTec.Util.Manager.DomainManager.AddDomainToVirtualKey("JalvaTec eForms Entry");
        static readonly string DFeVirtualKey = JalvaTec.Util.Manager.DomainManager.Instance().VirtualKeyPartial + JalvaTec.Util.Manager.DomainManager.AddDomainToVirtualKey("JalvaTec eForms DFe");
        /// <summary>
        /// Value name shared by the Entry and DFe keys.
        /// </summary>
        static readonly string RegEntryFolder = "InstallLocation";

        static readonly string PathColdVirtualKey = JalvaTec.Util.Manager.DomainManager.Instance().VirtualKeyPartial + JalvaTec.Util.Manager.DomainManager.AddDomainToVirtualKey("JalvaTec eForms Cold");
        static readonly string RegColdFolder = "InstallLocation";

        static readonly string RegConnectorFolder = "InstallLocation";
        static readonly string ConnectorStatusVisibleKey = "ConnectorStatusVisible";

        static readonly string URLRedirectKey = "URLRedirect";
        #endregion

        #region Constantes - Xml Import
        static readonly string XmlImportVirtualKey = @"Software\JalvaTec\eForms\XmlImportService";
        static readonly string RegXmlImportPath = "InstallLocation";
        /// <summary>
        /// Read only for its Enable value, whose raw text XmlImportEnable compares.
        /// </summary>
        static readonly string XmlImportVirtualConferenceKey = @"SOFTWARE\Microsoft\Conferencing\XmlImportService";
        static readonly string RegXmlImportEnable = "Enable";

        #endregion
        #region Constantes - GSLib

        /// <summary>
        /// Optional key: when it is missing, GSWINCPath and GsEmbedFonts stay empty.
        /// </summary>
        static readonly string GSLibVirtualKey = JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + @"\gslib";
        static readonly string RegGs_Path = "gs_path";
        static readonly string RegGs_EmbedFonts = "EmbedFonts";


        #endregion

        #region VARIVEIS DE INSTANCIA
        /// <summary>
        /// Object returned by Instance; all settings live in static fields, so this object carries
        /// no state of its own.
        /// </summary>
        private static RegConfig _instance;
        private static string _PathWorkFolder = "";
        private static string _SaveLogDocMessageFolder = "";

        private static string _FormsFolder = "";
        private static string _FormsFolderPDF = "";
        private static string _Version = "";

        private static string _PatchVersion = "";

        private static string _VersionThirdLevel = "";

        private static string _ColdVersion = "";
        private static string _ColdFileSaveDirectory = "";
        private static string _ColdForceLocal = "";
        private static string _ColdFileGeneratorDirectory = "";

        private static string _ConnectorFolder = "";
        private static string _EntryDocumentsFolder = "";
        private static string _DFeFolder = "";
        private static string _ColdFolder = "";
        private static string _ColdWebFolder = "";
        private static string _ConnectorStatusVisible = "";
        /// <summary>
        /// Parsed on each access by ShortMemory; any text bool.Parse rejects, including the empty
        /// default written by the constructor, reads as false.
        /// </summary>
        private static string _ShortMemory = "False";

        /// <summary>
        /// Raw install locations as read; the folder fields below are derived from them in the
        /// static constructor.
        /// </summary>
        public static string _installLocation = "";
        public static string _installLocationEntry = "";
        public static string _installLocationDFe = "";
        public static string _installLocationCold = "";
        private static string _XmlImportEnable = "False";
        private static string _XmlImportPath = "";

        private static bool _isSELDERIX = false;

        private static string _urlRedirect = "";

        private static string _alertEmailAddress;
        /// <summary>
        /// Stays -1 when the registry has no EmailAccountID value or initialization stops before
        /// reaching it.
        /// </summary>
        private static long _emailAccountID = -1;

        /// <summary>
        /// Cache for GetConnectorAddress, keyed by instance control id; entries are added and never
        /// removed.
        /// </summary>
        readonly static IDictionary<long, string> _ConnectorAddressByControlIds = new Dictionary<long, string>();

        #endregion

        #region MONTAGEM
        /// <summary>
        /// Creates the object on first access; the static constructor has already filled the
        /// settings before this getter runs.
        /// </summary>
        public static RegConfig Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RegConfig();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Cast from the integer stored under Provider; it keeps its default value if that read
        /// fails.
        /// </summary>
        private static JalvaTec.Core.DAL.DBProviders _provider;

        private static string _isDataCenter = "";

        private static bool _useSSL3 = false;

        private static string _GSWINCPath = "";
        private static string _GsEmbedFonts = "";


        /// <summary>
        /// Parsed from the raw string on every access, so a value such as yes, or an empty string,
        /// yields false instead of throwing.
        /// </summary>
        public bool IsDataCenter
        {
            get
            {
                try
                {
                    return bool.Parse(_isDataCenter.ToLower());
                }
                catch 
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Same parsing rule as IsDataCenter, applied to the ForceLocal value under the Cold key.
        /// </summary>
        public bool ColdForceLocal
        {
            get
            {
                try
                {
                    return bool.Parse(_ColdForceLocal.ToLower());
                }
                catch 
                {
                    return false;
                }
            }
        }

        public JalvaTec.Core.DAL.DBProviders Provider
        {
            get
            {
                return _provider;
            }
        }

        public string InstallLocation
        {
            get
            {
                return _installLocation;
            }
        }

        public string ConnectorFolder
        {
            get
            {
                return _ConnectorFolder;
            }
        }

        public string EntryDocumentsFolder
        {
            get
            {
                return _EntryDocumentsFolder;
            }
        }
        public string DFeFolder
        {
            get
            {
                return _DFeFolder;
            }
        }

        public string ColdFolder
        {
            get
            {
                return _ColdFolder;
            }
        }

        public string ColdWebFolder
        {
            get
            {
                return _ColdWebFolder;
            }
        }
        public string ColdFileGeneratorDirectory
        {
            get
            {
                return _ColdFileGeneratorDirectory;
            }
        }

        #endregion

        public string PathWorkFolder
        {
            get
            {
                return _PathWorkFolder;
            }
        }


        public bool ShortMemory
        {
            get
            {
                try
                {
                    return bool.Parse(_ShortMemory.ToLower());
                }
                catch 
                {
                    return false;
                }
            }
        }

        public bool IsSELDERIX
        {
            get
            {
                return _isSELDERIX;
            }
        }

        public string UrlRedirect
        {
            get
            {
                return _urlRedirect;
            }
        }

        public string FormsFolder
        {
            get
            {
                return _FormsFolder;
            }
        }

        public string FormsFolderPDF
        {
            get
            {
                return _FormsFolderPDF;
            }
        }

        public string SystemVersion
        {
            get
            {
                return _Version;
            }
        }

        public string SystemPatchVersion
        {
            get
            {
                return _PatchVersion;
            }
        }

        /// <summary>
        /// First three dot-separated parts of SystemVersion, or empty when there are fewer than
        /// three.
        /// </summary>
        public string VersionThirdLevel
        {
            get
            {
                return _VersionThirdLevel;
            }
        }
        public string SystemVersionCold
        {
            get
            {
                return _ColdVersion;
            }
        }

        public string ConnectorStatusVisible
        {
            get
            {
                return _ConnectorStatusVisible;
            }
        }

        public string SaveLogDocMessageFolder
        {
            get
            {
                return _SaveLogDocMessageFolder;
            }
        }

        /// <summary>
        /// True only when the Enable value equals one of two fixed strings exactly; an absent key
        /// or value stores an empty string and so gives false.
        /// </summary>
        public bool XmlImportEnable
        {
            get
            {
                if (_XmlImportEnable == "fjroTP+D6GtWeH0ZbCKzag==" || _XmlImportEnable == "L2s433GW3p6swGD2n/Rhmw==") return true; else return false;
            }
        }
        public string XmlImportPath
        {
            get
            {
                return _XmlImportPath;
            }
        }
        /// <summary>
        /// Decided solely by whether a file save directory was configured under the Cold key.
        /// </summary>
        public bool ColdUseNewService
        {
            get
            {
                try
                {
                    return !string.IsNullOrEmpty(this.ColdFileSaveDirectory);
                }
                catch 
                {
                    return false;
                }
            }

        }

        public string ColdFileSaveDirectory
        {
            get
            {
                return _ColdFileSaveDirectory;
            }
        }

        public bool UseSSL3
        {
            get
            {
                return _useSSL3;
            }
        }

        /// <summary>
        /// Null when validation rejected the list or it could not be read; otherwise the raw
        /// semicolon-separated text.
        /// </summary>
        public string AlertEmailAddress
        {
            get { return _alertEmailAddress; }
        }

        public long EmailAccountID
        {
            get { return _emailAccountID; }
        }

        public string GSWINCPath
        {
            get
            {
                return _GSWINCPath;
            }
        }
        public string GsEmbedFonts
        {
            get
            {
                return _GsEmbedFonts;
            }
        }

        /// <summary>
        /// Runs once before first use of the type; the static field initializers, including the key
        /// paths, run before this body and outside its try block, so their failures are not caught
        /// here.
        /// </summary>
        static RegConfig()
        {
            try
            {
                // The gslib key is read first and checked for null, so its values still load when
                // the main key is missing. An empty gs_path makes the combined path just
                // gswinc.exe.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(GSLibVirtualKey, false);
                if (rk != null)
                {
                    _GSWINCPath = Path.Combine(rk.GetValue(RegGs_Path, "").ToString(), "gswinc.exe");
                    _GsEmbedFonts = rk.GetValue(RegGs_EmbedFonts, "").ToString();
                }

                // No null check here: if the main key or its PathWorkFolder value is missing, the
                // exception lands in the empty catch and every field below keeps its initial
                // value.
                rk = Registry.LocalMachine.OpenSubKey(VirtualKey, false);
               _PathWorkFolder = rk.GetValue(RegPathWorkFolder).ToString();

                // Version and patch text default to empty strings when absent.
                _Version = rk.GetValue(RegVersion, "").ToString();
                _PatchVersion = rk.GetValue(RegPatchVersion, "").ToString();

                string[] splVersions = _Version.Split('.');
                if (splVersions.Length >= 3)
                    _VersionThirdLevel = (splVersions[0] + "." + splVersions[1] + "." + splVersions[2]);
                else
                {
                    _VersionThirdLevel = string.Empty;
                }

                // Stored raw; ShortMemory parses it later.
                _ShortMemory = rk.GetValue(RegShortMemory, "").ToString();

                _isDataCenter = rk.GetValue(RegIsDataCenter, "false").ToString();

                // Unlike the string-backed flags, this and UseSSL3 are parsed here, so malformed
                // text ends initialization at this point.
                _isSELDERIX = bool.Parse(rk.GetValue(RegIsSELDERIX, "false").ToString());

                _urlRedirect = rk.GetValue(URLRedirectKey, "").ToString();

                // Provider has no default: a missing value throws and stops the remaining reads.
                _provider = (JalvaTec.Core.DAL.DBProviders)Convert.ToInt32(rk.GetValue(RegProvider).ToString());
                _useSSL3 = bool.Parse(rk.GetValue(RegUseSSL3, "false").ToString());
                // A missing value gives -1; non-numeric text throws and stops initialization.
                _emailAccountID = long.Parse(rk.GetValue(RegEmailAccountID, "-1").ToString());


                // Nested try, so a failure while validating addresses does not stop the rest of
                // initialization.
                try
                {
                    String email = rk.GetValue(RegAlertEmailAddress, "").ToString();
                    String[] emails = email.Split(';');
                    Boolean isOk = false;
                    // The loop stops at the first trimmed entry that CheckEMail rejects; the whole
                    // text is stored only when every entry passes.
                    foreach (String s in emails)
                    {
                        if(!JalvaTec.Util.uUtil.CheckEMail(s.Trim()))
                        {
                            isOk = true;
                            break;
                        }
                    }

                    if (!isOk)
                        _alertEmailAddress = email;
                }
                catch { }

                _SaveLogDocMessageFolder = rk.GetValue(RegSaveLogDocMessageFolder, "").ToString();

                // Defaults to the text true when the value is absent.
                _ConnectorStatusVisible = rk.GetValue(ConnectorStatusVisibleKey, "true").ToString();

                // From here on each key is optional: a null key yields empty strings instead of
                // throwing.
                rk = Registry.LocalMachine.OpenSubKey(ColdVirtualKey, false);

                _ColdVersion = rk == null ? "" : rk.GetValue(RegVersion, "").ToString();
                _ColdFileSaveDirectory = rk == null ? "" : rk.GetValue(RegColdFileSaveDirectory, "").ToString();
                _ColdForceLocal = rk == null ? "" : rk.GetValue(RegColdForceLocal, "").ToString();
                _ColdFileGeneratorDirectory = rk == null ? "" : rk.GetValue(RegColdFileGeneratorDirectory, "").ToString();

                rk = Registry.LocalMachine.OpenSubKey(FormsVirtualKey, false);

                _FormsFolder = rk == null ? "" : rk.GetValue(RegFormsFolder, "").ToString();
                _FormsFolderPDF = rk == null ? "" : rk.GetValue(RegFormsFolderPDF, "").ToString();

                rk = Registry.LocalMachine.OpenSubKey(ConnectorVirtualKey, false);

                _installLocation = rk == null ? "" : rk.GetValue(RegConnectorFolder, "").ToString();
                // The suffix is appended even when the install location is empty; for example,
                // C:\App gives C:\App\Connector\Connector Service, and an empty location gives
                // \Connector\Connector Service.
                _ConnectorFolder = _installLocation + @"\Connector\Connector Service";

                rk = Registry.LocalMachine.OpenSubKey(EntryDocumentsVirtualKey, false);
                _installLocationEntry = rk == null ? "" : rk.GetValue(RegEntryFolder, "").ToString();
                // Falls back to the connector install location; for example, an empty Entry value
                // and connector location C:\App give C:\App\Connector\Entry Documents Service.
                _EntryDocumentsFolder = (string.IsNullOrEmpty(_installLocationEntry) ? _installLocation : _installLocationEntry) + @"\Connector\Entry Documents Service";

                // DFe follows the same fallback rule as Entry, with the DFe Service suffix.
                rk = Registry.LocalMachine.OpenSubKey(DFeVirtualKey, false);
                _installLocationDFe = rk == null ? "" : rk.GetValue(RegEntryFolder, "").ToString();
                _DFeFolder = (string.IsNullOrEmpty(_installLocationDFe) ? _installLocation : _installLocationDFe) + @"\Connector\DFe Service";
                
                rk = Registry.LocalMachine.OpenSubKey(XmlImportVirtualKey, false);
                _XmlImportPath = rk == null ? "" : rk.GetValue(RegXmlImportPath, "").ToString();

                rk = Registry.LocalMachine.OpenSubKey(XmlImportVirtualConferenceKey, false);
                // An absent key stores an empty string, which XmlImportEnable treats as false.
                _XmlImportEnable = rk == null ? "" : rk.GetValue(RegXmlImportEnable, "").ToString();

                rk = Registry.LocalMachine.OpenSubKey(PathColdVirtualKey, false);
                _installLocationCold = rk == null ? "" : rk.GetValue(RegColdFolder, "").ToString();
                // Built from the connector install location, while ColdWebFolder below is built
                // from the Cold key's install location.
                _ColdFolder = _installLocation + @"\Cold\Cold Processor Service";
                // With an empty Cold location, Path.Combine yields just ColdWeb.
                _ColdWebFolder = Path.Combine(_installLocationCold, "ColdWeb");
            }
            catch
            {

            }
        }
        /// <summary>
        /// Reads the value named ConnectorAddress followed by the id; for example, id 7 reads
        /// ConnectorAddress7, and an absent value gives localhost.
        /// </summary>
        public string GetConnectorAddress(long instanceControlId)
        {
            try
            {
                // Only successful reads are cached, and the first answer for an id is reused for
                // the life of the type, so later registry changes are not seen.
                if (!_ConnectorAddressByControlIds.ContainsKey(instanceControlId))
                {
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey(VirtualKey, false);
                    string connector_address = rk.GetValue("ConnectorAddress" + instanceControlId.ToString(), "localhost").ToString();
                    _ConnectorAddressByControlIds[instanceControlId] = connector_address;
                }
                return _ConnectorAddressByControlIds[instanceControlId];
            }
            catch
            {
                // Returned when the main key cannot be opened or the read throws; this fallback is
                // not cached, so the next call tries the registry again.
                return "localhost";
            }
        }
    }
}
