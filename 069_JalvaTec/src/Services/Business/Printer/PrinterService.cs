/*
 * Loads, caches, validates and stores printers, printer keys and print drivers. PrinterCache and
 * PrinterKeyCache wrap a PrinterVO as a cache entry, keyed by id or by its first printer key. The
 * PrinterCacheManager singleton checks a weak cache first. On a miss it loads through RefreshData,
 * which calls IPrinterService and attaches the driver, then caches the result. Each
 * PrinterServiceImpl method opens its own connection and IJobDAO and maps DataSet rows into
 * PrinterVO and PrinterKeyVO objects. Driver commands are written to XmlData as XML on save and
 * parsed back into Commands on read.
 */
using JalvaTec.eForms.VO.Printer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO;
using JalvaTec.Core.Service;
using JalvaTec.Services.DAO;
using JalvaTec.Core.DAO;
using Oblato.Parser;
using System.Text;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.Core.Cache;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.Business.Printer
{
    /// <summary>
    /// A cache entry whose key is the printer's numeric id.
    /// </summary>
    public class PrinterCache : ICacheObject
    {
        private PrinterVO _printer;

        public PrinterCache(PrinterVO printer)
        {
            this._printer = printer;
        }

        #region ICacheObject Members

        public object Key
        {
            get { return this._printer.id; }
        }

        public object Value
        {
            get { return this._printer; }
            set { this._printer = (PrinterVO)value; }
        }

        #endregion
    }

    /// <summary>
    /// A cache entry whose key is the printer's first key. Reading Key needs at least one item in
    /// PrinterKeys, because indexing an empty list at 0 throws.
    /// </summary>
    public class PrinterKeyCache : ICacheObject
    {
        private PrinterVO _printer;

        public PrinterKeyCache(PrinterVO printer)
        {
            this._printer = printer;
        }

        #region ICacheObject Members

        public object Key
        {
            get { return _printer.PrinterKeys[0].printerKey; }
        }

        public object Value
        {
            get { return this._printer; }
            set { this._printer = (PrinterVO)value; }
        }

        #endregion
    }

    /// <summary>
    /// A process-wide cache of printers that falls back to IPrinterService when an entry is
    /// missing.
    /// </summary>
    public class PrinterCacheManager
    {
        private static PrinterCacheManager _instance;
        private CacheWeakManager _cacheManager;
        private IPrinterService _service;
        private static object lockObject = new object();

        private PrinterCacheManager()
        {
            this._cacheManager = new CacheWeakManager();
            // Gives the weak cache RefreshData as its reload delegate, so it uses the same lookup
            // path as the GetPrinter methods.
            this._cacheManager.RefreshReference = new RefreshCacheObject(this.RefreshData);
            _service = (IPrinterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Printer);
        }

        public static PrinterCacheManager Instance
        {
            get
            {
                // Every read takes the lock. Because creation happens inside it, concurrent first
                // callers build only one manager.
                lock (lockObject)
                {
                    if (PrinterCacheManager._instance == null)
                        PrinterCacheManager._instance = new PrinterCacheManager();

                    return PrinterCacheManager._instance;
                }
            }
        }

        /// <summary>
        /// The runtime type of the key picks the lookup. A string goes to GetPrinterByPrinterKey.
        /// Anything else is converted with Convert.ToInt32 and looked up by id with an empty name,
        /// so a long 7 becomes GetPrinter(7, ""). The driver is fetched only when the printer
        /// exists and DriverId is not 0.
        /// </summary>
        private void RefreshData(object key, out object data) {
            PrinterVO printer = null;

            if (key is string)
                printer = this._service.GetPrinterByPrinterKey(key.ToString());
            else
                printer = this._service.GetPrinter(Convert.ToInt32(key), String.Empty);


            if (printer != null )
                if (printer.DriverId != 0)
                    printer.Driver = this._service.FindDriverById(printer.DriverId);

            data = printer;
        }

        /// <summary>
        /// Caches the printer under its id.
        /// </summary>
        public void Add(PrinterVO printer)
        {
            PrinterCache cache = new PrinterCache(printer);
            this._cacheManager.Add(cache);
        }

        /// <summary>
        /// Caches the printer under its first printer key, so PrinterKeys must not be empty here.
        /// </summary>
        public void Add(PrinterVO printer, bool usePrinterKey)
        {
            PrinterKeyCache cache = new PrinterKeyCache(printer);
            this._cacheManager.Add(cache);
        }

        /// <summary>
        /// On a miss, the long id goes down the numeric branch of RefreshData. A printer that is
        /// found is cached by id. If none is found, the method returns null and caches nothing, so
        /// the next call queries again.
        /// </summary>
        public PrinterVO GetPrinter(long id)
        {
            PrinterVO printer = (PrinterVO)this._cacheManager.GetCacheObject(id);

            if (printer == null)
            {
                object data;
                this.RefreshData(id, out data);
                printer = (PrinterVO)data;

                if (printer != null)
                    this.Add(printer);
            }
            return printer;
        }

        /// <summary>
        /// Unlike the id overload, this reads the entry's Value. On a miss it loads through the
        /// string branch of RefreshData and caches the printer under its first key.
        /// </summary>
        public PrinterVO GetPrinter(string printerKey)
        {
            PrinterVO printer = null;
            var p = this._cacheManager.GetCacheObject(printerKey);
            if (p != null) printer = (PrinterVO)p.Value;

            if (printer == null)
            {
                object data;
                this.RefreshData(printerKey, out data);
                printer = (PrinterVO)data;

                if (printer != null)
                    this.Add(printer, true);
            }
            return printer;
        }


    }

    /// <summary>
    /// Keeps no state between calls. Each method opens its own connection, asks the provider for
    /// the JobDAO and disposes the connection before it returns.
    /// </summary>
    internal class PrinterServiceImpl : IPrinterService, IBusinessService
    {
        public int AddPrinter(PrinterVO objPrinter)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                return dao.AddPrinter(objPrinter);
            }
        }

        public void InsertPrinterKeyByUserId(int printerId, int userId)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                dao.InsertPrinterKeyByUserId(printerId, userId);
            }
        }

        /// <summary>
        /// Builds the printer list from the query over all printers. It may put a placeholder entry
        /// first. Rows that share an id are merged into one PrinterVO that gathers every non-null
        /// key.
        /// </summary>
        public List<PrinterVO> GetPrinters(bool requirePrinterSelection = false, bool useErpPrinterService = false, bool displayPrinterOnlyLinkedUser = false, bool isConfigConnector = false)
        {
            var printers = new List<PrinterVO>();

            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                var ret = dao.GetPrinter(InitField.iNumberOpt, InitField.iTextOpt);

                // With all three flags false, a placeholder with id 0 comes first. If only
                // requirePrinterSelection is true, the placeholder has id -1 and an empty name. If
                // displayPrinterOnlyLinkedUser or isConfigConnector is true, there is no
                // placeholder.
                if (!requirePrinterSelection && !displayPrinterOnlyLinkedUser && !isConfigConnector)
                {
                    var newItem = new PrinterVO();
                    newItem.id = 0;
                    newItem.name = "Impressora padrão do Job/documento";
                    printers.Add(newItem);
                }
                else if (!displayPrinterOnlyLinkedUser && !isConfigConnector)
                {
                    var newItem = new PrinterVO();
                    newItem.id = -1;
                    newItem.name = "";
                    printers.Add(newItem);
                }

                foreach (DataRow drLines in ret.Tables[0].Rows)
                {
                    int printerId = int.Parse(drLines["id"].ToString());

                    // The lookup also searches the placeholder, so a row whose id is 0 or -1 adds
                    // its key to the placeholder instead of making a new entry.
                    var printer = printers.Find(x => x.id == printerId);

                    if (printer != null)
                    {
                        // For a printer already in the list, this row only adds its key. Name and
                        // driver stay as they were taken from the first row with that id.
                        var key = this.BuildPrinterKey(printer.id, drLines);
                        if (key != null) printer.PrinterKeys.Add(key);
                    }
                    else
                    {
                        printer = new PrinterVO();
                        printer.id = int.Parse(drLines["id"].ToString());
                        printer.name = Convert.ToString(drLines["name"]);
                        if (!drLines.IsNull("driverid")) printer.DriverId = CoreUtil.GetLong(drLines["driverid"]);

                        var key = this.BuildPrinterKey(printer.id, drLines);
                        if (key != null) printer.PrinterKeys.Add(key);
                        // This condition comes down to: add the printer when useErpPrinterService
                        // is false, or when this row has a printer key. With the ERP service on,
                        // rows (5, no key) and then (5, key K) give one printer 5 that holds only
                        // K.
                        if ((!useErpPrinterService || (useErpPrinterService && !drLines.IsNull("printerkey"))) || (!useErpPrinterService))
                            printers.Add(printer);
                    }
                }
            }

            return printers;
        }

        /// <summary>
        /// Returns null when the printerkey column is null, so callers add keys only from rows that
        /// have one. userId stays at its default when userid is null.
        /// </summary>
        private PrinterKeyVO BuildPrinterKey(int printerId, DataRow drLines)
        {
            if (drLines.IsNull("printerkey")) return null;

            var key = new PrinterKeyVO();
            key.printerId = printerId;
            key.printerKey = Convert.ToString(drLines["printerkey"]);

            if (!drLines.IsNull("userid"))
                key.userId = Convert.ToInt64(drLines["userid"]);

            return key;
        }

        /// <summary>
        /// Returns null when the query gives no rows. Id, name and DriverId come from the first
        /// row, and one key is gathered from each row that has a printer key.
        /// </summary>
        public PrinterVO GetPrinter(int id, string name)
        {
            var printerVO = new PrinterVO();

            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                var ret = dao.GetPrinter(id, name);

                if (ret.Tables[0].Rows.Count == 0)
                    return null;

                var printerRow = ret.Tables[0].Rows[0];

                printerVO.id = Convert.ToInt32(printerRow["id"]);
                printerVO.name = Convert.ToString(printerRow["name"]);
                if (!printerRow.IsNull("driverid")) printerVO.DriverId = CoreUtil.GetLong(printerRow["driverid"]);

                foreach (DataRow drLines in ret.Tables[0].Rows)
                {
                    PrinterKeyVO key = this.BuildPrinterKey(printerVO.id, drLines);
                    if (key != null) printerVO.PrinterKeys.Add(key);
                }
            }

            return printerVO;
        }

        public List<int> GetUserIdsRelatedsOnPrinterKey(int printerId)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                return dao.GetUserIdsRelatedsOnPrinterKey(printerId);
            }
        }

        /// <summary>
        /// An empty key list returns an empty result without touching the database. Rows are not
        /// merged by id, so a printer matched by two keys shows up twice. Each entry holds at most
        /// one key, and printerId is not set on it.
        /// </summary>
        public List<PrinterVO> GetPrintersByPrinterKeys(List<PrinterKeyVO> keys)
        {
            var printers = new List<PrinterVO>();

            if (keys.Count > 0)
            {
                var provider = DatabaseContext.Instance.Provider;
                using (IDbConnection connection = provider.CreateConnection())
                {
                    var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                    var ret = dao.GetPrintersByPrinterKeys(keys.Select(x => x.printerKey).ToList());


                    // Rows are read only when exactly one table comes back and it has at least one
                    // row.
                    if (ret.Tables.Count == 1 && ret.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ret.Tables[0].Rows)
                        {
                            var printer = new PrinterVO();
                            printer.id = Convert.ToInt32(dr["id"]);
                            printer.name = Convert.ToString(dr["name"]);

                            if (!dr.IsNull("printerkey") || !dr.IsNull("username"))
                            {
                                var key = new PrinterKeyVO();
                                // When printerkey is null, the username column is used as the key
                                // text.
                                key.printerKey = dr.IsNull("printerkey") ? Convert.ToString(dr["username"]) : Convert.ToString(dr["printerkey"]);
                                printer.PrinterKeys.Add(key);
                            }
                            printers.Add(printer);
                        }
                    }
                }
            }
            return printers;
        }

        /// <summary>
        /// Returns null unless the query gives exactly one table with exactly one row. A key that
        /// matches two rows also returns null.
        /// </summary>
        public PrinterVO GetPrinterByPrinterKey(string printerKey)
        {
            PrinterVO printer = null;

            var provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                var ret = dao.GetPrinterByPrinterKey(printerKey);

                if (ret.Tables.Count == 1 && ret.Tables[0].Rows.Count == 1)
                {
                    var dr = ret.Tables[0].Rows[0];

                    printer = new PrinterVO();
                    printer.id = Convert.ToInt32(dr["id"]);
                    printer.name = Convert.ToString(dr["name"]);
                    if (!dr.IsNull("driverid")) printer.DriverId = CoreUtil.GetLong(dr["driverid"]);

                    // A key is attached only if printerkey or username is present, and printerkey
                    // wins when both are set.
                    if (!dr.IsNull("printerkey") || !dr.IsNull("username"))
                    {
                        var key = new PrinterKeyVO();
                        key.printerId = printer.id;
                        key.printerKey = dr.IsNull("printerkey") ? Convert.ToString(dr["username"]) : Convert.ToString(dr["printerkey"]);
                        printer.PrinterKeys.Add(key);
                    }
                }
            }
            return printer;
        }

        public DataSet GetPrinters(int id, string name)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                return dao.GetPrinter(id, name);
            }

        }

        public int GetPrinterKeyByUserId(int userId)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                return dao.GetPrinterKeyByUserId(userId);
            }
        }

        /// <summary>
        /// The DAO write finishes and its connection is disposed before OutCacheUpdater receives
        /// the updated printer.
        /// </summary>
        public void SetPrinter(PrinterVO objPrinter)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                dao.SetPrinter(objPrinter);
            }

            OutCacheUpdater.UpdatePrinter(new List<PrinterVO> { objPrinter });
        }

        public void UpdatePrinterKeyByUserId(int printerId, int userId)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                dao.UpdatePrinterKeyByUserId(printerId, userId);
            }
        }

        public void RemovePrinter(int id)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                dao.RemovePrinter(id);
            }
        }

        public void DeletePrinterKeyByUserId(int printerId, int userId)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                dao.DeletePrinterKeyByUserId(printerId, userId);
            }
        }

        /// <summary>
        /// First checks the format of each non-empty key, then checks that it is unique. A null or
        /// empty key skips the format checks but is still passed to the uniqueness query. For
        /// example, "A B" fails on the space. A key that RemoveSpecialCaracters would change, or
        /// that contains &amp; or #, fails the second check.
        /// </summary>
        public void CheckPrinterKey(List<PrinterKeyVO> keys, int printerId)
        {
            foreach (PrinterKeyVO key in keys)
            {
                if (!string.IsNullOrEmpty(key.printerKey))
                {
                    if (key.printerKey.Contains(" "))
                        throw new BusinessException("A chave da impressora (" + key.printerKey + ") não pode conter espaços em branco");

                    var removeSpecialCaracters = HelperXml.RemoveSpecialCaracters(key.printerKey);

                    if (key.printerKey != removeSpecialCaracters || key.printerKey.Contains(new string[] { "&", "#" }))
                        throw new BusinessException("A chave da impressora (" + key.printerKey + ") não pode conter caracteres acentuados nem os seguintes caracteres: #, &, º, ª, |, <, >, ', \" e €.");
                }
            }

            // Any printer returned with an id other than printerId already owns one of these keys.
            // Entries with the same id belong to the printer being saved and are allowed.
            var printers = GetPrintersByPrinterKeys(keys);

            if (printers.Count > 0)
            {
                foreach (PrinterVO printer in printers)
                {
                    if (printer.id != printerId)
                        throw new BusinessException("A chave (" + printer.PrinterKeys[0].printerKey + ") já está cadastrada para a impressora (" + printer.name + ").");
                }
            }
        }

        /// <summary>
        /// The duplicate-name check runs first, and it loads every printer. After that come the
        /// empty-name check, the invalid-character check and the key checks. The first failure
        /// throws a BusinessException.
        /// </summary>
        public void CheckPrinter(PrinterVO printer)
        {
            if (this.CheckPrinterName(printer))
            {
                throw new BusinessException("Não é possivel cadastrar impressoras com o mesmo nome.");
            }

            if (string.IsNullOrEmpty(printer.name))
            {
                throw new BusinessException("O nome da impressora deve estar preenchido");
            }

            if (printer.name.Contains(new string[] { "&", "#" }) || printer.name.Contains(@"\"))
            {
                throw new BusinessException("Existem caratecteres inválidos no nome da impressora");
            }

            CheckPrinterKey(printer.PrinterKeys, printer.id);
        }

        /// <summary>
        /// XmlData is rebuilt from Commands before the insert. If InsertDriver throws,
        /// CommitTransaction is skipped.
        /// </summary>
        public void InsertDriver(DriverVO driver)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var transaction = provider.BeginTransaction(connection);

                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection, transaction);

                driver.XmlData = EncodeDriver(driver);
                dao.InsertDriver(driver);
                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Writes the driver as a driver element holding version 1.0 and a commands element, with
        /// one command element per entry that carries its name and value. XmlWriter escapes special
        /// characters in values, so a command "a&lt;b" is stored as "a&amp;lt;b". DecodeDriver
        /// reverses this.
        /// </summary>
        private string EncodeDriver(DriverVO driver)
        {
            var builder = new StringBuilder();

            var xmlWriterSettings = new XmlWriterSettings();

            xmlWriterSettings.Encoding = Encoding.UTF8;
            xmlWriterSettings.Indent = true;
            using (var xw = XmlWriter.Create(builder, xmlWriterSettings))
            {
                xw.WriteStartElement("driver");
                xw.WriteElementString("version", "1.0");
                xw.WriteStartElement("commands");
                {
                    foreach (DriverCommandVO command in driver.Commands)
                    {
                        xw.WriteStartElement("command");
                        xw.WriteElementString("name", command.Name);
                        xw.WriteElementString("value", command.Command);
                        xw.WriteEndElement();
                    }
                }
                // The first call closes commands and the second closes driver. This must match the
                // two start elements before the loop.
                xw.WriteEndElement();
                xw.WriteEndElement();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Parses XmlData back into DriverCommandVO entries and adds each one to the driver, so
        /// Commands holds the stored entries after FindDriverById or FindAllDrivers.
        /// </summary>
        private void DecodeDriver(DriverVO driver)
        {    
            var xml = new XmlManipulation();

            var xmlData = new XmlManipulation(driver.XmlData);
            xmlData.ExecuteXMLReader("command", "command");
            while (xmlData.Read())
            {
                // One XmlManipulation instance is reset for every command element read, and the
                // name and value tags are then looked up in it.
                xml.InitializeComponent(xmlData.XMLResult);

                DriverCommandVO command = new DriverCommandVO();
                command.Name = xml.TagSeek("name");
                command.Command = xml.TagSeek("value");
                // Undoes the escaping done by EncodeDriver. &amp; is replaced last, so stored
                // "&amp;lt;" becomes the original "&lt;". Replacing it first would turn that into
                // "<".
                command.Command = command.Command.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");

                driver.Add(command);
            }
        }

        /// <summary>
        /// Returns true when another printer, one with a different id, has exactly the same name.
        /// Equals is case-sensitive, so "HP" and "hp" do not clash. The list includes the id 0
        /// placeholder that GetPrinters adds with its default flags.
        /// </summary>
        private bool CheckPrinterName(PrinterVO newPrinter)
        {
            var lstPrinters = this.GetPrinters();

            foreach (PrinterVO printer in lstPrinters)
            {
                if (printer.name.Equals(newPrinter.name)
                    && !printer.id.Equals(newPrinter.id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the same steps as InsertDriver: re-encode Commands into XmlData, then update and
        /// commit within one transaction.
        /// </summary>
        public void UpdateDriver(DriverVO driver)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var transaction = provider.BeginTransaction(connection);

                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection, transaction);

                driver.XmlData = EncodeDriver(driver);
                dao.UpdateDriver(driver);
                provider.CommitTransaction(transaction);
            }

            var printers = this.GetPrinters().Where(x => x.DriverId == driver.Id);
        }

        /// <summary>
        /// The check runs inside the delete's transaction and before the delete. If it throws,
        /// neither the delete nor the commit happens.
        /// </summary>
        public void DeleteDriver(long id)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var transaction = provider.BeginTransaction(connection);

                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection, transaction);

                dao.CheckPrinterForDeleteDriver(id);
                dao.DeleteDriver(id);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// DecodeDriver fills Commands from the stored XML before the driver is returned.
        /// </summary>
        public DriverVO FindDriverById(long id)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                var driver = dao.FindDriverById(id);
                DecodeDriver(driver);
                return driver;
            }
        }

        public List<DriverVO> FindAllDrivers()
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                var list = dao.FindAllDrivers();
                // Each driver is decoded while the connection is still open, so every item in the
                // list comes back with Commands filled.
                foreach (DriverVO driver in list)
                    DecodeDriver(driver);

                return list;
            }
        }

        /// <summary>
        /// A driver needs a non-empty name and at least one command. The name is checked first.
        /// </summary>
        public void CheckDriver(DriverVO driver)
        {

            if (string.IsNullOrEmpty(driver.Name))
                throw new BusinessException("Nome do driver não pode estar vazio ou nulo");

            if (driver.Commands.Count == 0)
                throw new BusinessException("Falta informar pelo menos um comando de impressao para o driver");
        }

        public void CheckPrinterForDeleteDriver(long id)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                dao.CheckPrinterForDeleteDriver(id);
            }
        }

        /// <summary>
        /// Both the name and the command text must be present. An empty string fails just as null
        /// does.
        /// </summary>
        public void CheckDriverCommand(DriverCommandVO driverCommand)
        {
            if (string.IsNullOrEmpty(driverCommand.Name))
                throw new BusinessException("Nome do comando não pode estar vazio ou nulo");
            if (string.IsNullOrEmpty(driverCommand.Command))
                throw new BusinessException("Comando de impressão não pode estar vazio ou nulo");
        }
    }
}
