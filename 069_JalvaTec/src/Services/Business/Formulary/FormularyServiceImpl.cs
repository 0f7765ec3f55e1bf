/*
 * Loads, checks and saves print formulary definitions through the job DAO. Every database-backed
 * method follows one pattern: it takes the provider that DatabaseContext currently holds, opens a
 * single connection in a using block, binds the IJobDAO to that connection and delegates one read
 * or write, so the connection is disposed before the method returns. GetFormularys turns DataSet
 * rows into FormularyVO objects. It builds each one's subtree through the recursive
 * GetFormularyChilds on the same DAO, and looks up mapper, printers and cold connection through
 * other services along the way. The CheckForm family works only on the objects in memory and
 * throws BusinessException at the first rule that fails; none of the write methods calls it, so
 * callers decide whether to validate before Add or Set. CTe and MDFe writes refresh the out and
 * entry caches after the database call, while CTeOS writes refresh only the entry cache, and only
 * on update.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.Mapper;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using System;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace JalvaTec.Services.Business.Formulary
{
    /// <summary>
    /// Holds no fields, so all state comes from DatabaseContext.Instance and
    /// GeneralSettings.Instance at call time and two instances behave identically. Plain, CTe,
    /// CTeOS and MDFe formularies each get a parallel set of add, list, find, update, remove and
    /// check methods. Only the plain formulary list is assembled here from raw rows; the CTe, CTeOS
    /// and MDFe lists come back from the DAO already built.
    /// </summary>
    class FormularyServiceImpl : IFormularyService, IBusinessService
    {
        /// <summary>
        /// Method used to insert a new formulary in the table
        /// </summary>
        /// <param name="Formulary">Formulary object that contains the values that will be persisted in the table</param>
        /// <returns>Returns an int indicating the primary key of the fomulary created.</returns>
        public int AddFormulary(FormularyVO Formulary)
        {
            // The provider is read on each call rather than cached, so a provider swapped in
            // DatabaseContext takes effect on the next call. The using block disposes the
            // connection even when the DAO throws, and the exception then reaches the caller
            // unchanged.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                // The DAO's key is returned directly. The FormularyVO is persisted as given and is
                // not validated here, so CheckForm has to run before this call if its rules are to
                // be enforced.
                return Dao.AddFormulary(Formulary);
            }
        }

        /// <summary>
        /// Method used to obtain a list of formularies for a specific job.
        /// </summary>
        /// <param name="TorrelioJob">Must contains the primary key of the job</param>
        /// <returns>Returns the list of formularies that was found</returns>
        public List<FormularyVO> GetFormularys(JalvaTec.eForms.VO.Job.TorrelioJobVO TorrelioJob)
        {
            // Starts empty and is returned as is when the job has no rows, so a job without
            // formularies yields an empty list, never null.
            List<FormularyVO> Formularies = new List<FormularyVO>();
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                // The null second argument is what separates this query from the one in
                // GetFormularyChilds, which calls the same DAO method with the parent formulary.
                // Only Tables[0] of the result is read. TorrelioJob must be non-null, because its
                // id is read before any query runs.
                DataSet Ds = Dao.GetFormulary(TorrelioJob.id, null);
                foreach (DataRow row in Ds.Tables[0].Rows)
                {
                    // Each row becomes one FormularyVO. The column names below must match what the
                    // DAO's query returns, because DataRow's string indexer throws
                    // ArgumentException for a column that is absent.
                    FormularyVO Formulary = new FormularyVO();
                    Formulary.Id = Convert.ToInt32(row["id"]);
                    // The lower-cased path is only used for the test; the stored value keeps its
                    // original case. Examples: "Nota" becomes "Nota.pdf", "Nota.PDF" is kept, and
                    // "a.pdf.bak" is also kept because it contains ".pdf". A null path becomes ""
                    // through Convert.ToString and therefore ends up as ".pdf".
                    Formulary.Path = Convert.ToString(row["path"]).ToLower().Contains(".pdf") ? Convert.ToString(row["path"]) : (Convert.ToString(row["path"]) + ".pdf");
                    // A null verso path becomes an empty string, which CheckForm's
                    // IsNullOrWhiteSpace test treats as "no verso form".
                    Formulary.PathVerso = row["pathverso"] != DBNull.Value ? Convert.ToString(row["pathverso"]) : string.Empty;

                    // && binds tighter than ||, so this reads as (ConnectorSqlServerProvider and
                    // central ambient) or PlataformaConnectorSqlServerProvider. With the first
                    // provider outside the central ambient, the landscape, without-delivery and
                    // type columns are not read, and those properties keep the FormularyVO
                    // defaults.
                    if(DatabaseContext.Instance.Provider is ConnectorSqlServerProvider && GeneralSettings.Instance.CentralConfig.IsCentralAmbient || (DatabaseContext.Instance.Provider is PlataformaConnectorSqlServerProvider))
                    {
                        Formulary.PathWithoutDeliveryOrWithdraw = row["WITHOUTDELIVERYORWITHDRAWPATH"] != DBNull.Value ? Convert.ToString(row["WITHOUTDELIVERYORWITHDRAWPATH"]) : string.Empty;
                        // These counts pass through Convert.ToInt16 before being widened to int,
                        // so a stored value above 32767 or below -32768 throws OverflowException.
                        // A null column leaves the property at its default.
                        if (!(row["WITHOUTDELIVERYORWITHDRAWITENS"] == DBNull.Value))
                            Formulary.NumberItemsWithoutDeliveryOrWithdraw = (int)Convert.ToInt16(row["WITHOUTDELIVERYORWITHDRAWITENS"]);
                        Formulary.PathWithoutDeliveryOrWithdrawLandscape = row["WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE"] != DBNull.Value ? Convert.ToString(row["WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE"]) : string.Empty;
                        if (!(row["WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE"] == DBNull.Value))
                            Formulary.NumberItemsWithoutDeliveryOrWithdrawLandscape = (int)Convert.ToInt16(row["WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE"]);
                        Formulary.PathLandscape = row["landscapepath"] != DBNull.Value ? Convert.ToString(row["landscapepath"]) : string.Empty;
                        if (!(row["landscapenumberItems"] == DBNull.Value))
                            Formulary.NumberItemsLandscape = (int)Convert.ToInt16(row["landscapenumberItems"]);
                        // There is no DBNull guard here. Convert.ToString of DBNull.Value returns
                        // an empty string, so a null column still yields "".
                        Formulary.PathContingencyLandscape = Convert.ToString(row["LANDSCAPECONTINGENCYPATH"]);
                        if (!(row["LANDSCAPENITEMSCONTING"] == DBNull.Value))
                            Formulary.NumberItemsContingencyLandscape = (int)Convert.ToInt16(row["LANDSCAPENITEMSCONTING"]);
                        // A null landscape total falls back to 0. CheckForm does not look at this
                        // value.
                        Formulary.TotalPrintLandscape = row["LANDSCAPETOTALPRINT"] != DBNull.Value ? Convert.ToInt32(row["LANDSCAPETOTALPRINT"]) : 0;
                        // FormularyType is only read inside this provider branch. Under central
                        // ambient, CheckForm applies its landscape rules only when FormularyType
                        // is 0.
                        if (!(row["formularytype"] == DBNull.Value))
                            Formulary.FormularyType = (int)Convert.ToInt16(row["formularytype"]);
                    }

                    // Page item counts: a null column leaves the default. CheckForm later requires
                    // NumberItems > 0 for DANFE formularies of NFe jobs, and NumberItemsVerso > 0
                    // when a verso path is set.
                    if (!(row["numberItems"] == DBNull.Value))
                        Formulary.NumberItems = (int)Convert.ToInt16(row["numberItems"]);
                    if (!(row["numberItemsverso"] == DBNull.Value))
                        Formulary.NumberItemsVerso = (int)Convert.ToInt16(row["numberItemsverso"]);
                    // The duplex first-page counts use Convert.ToInt32 rather than ToInt16, so
                    // they accept the full int range.
                    if (!(row["NUMBERITEMSDUPLEX"] == DBNull.Value))
                        Formulary.NumberItemsFirstPageDuplex = Convert.ToInt32(row["NUMBERITEMSDUPLEX"]);
                    // Contingency paths map a null column to "", and CheckForm's IsNullOrEmpty
                    // tests read that as "no contingency form configured".
                    Formulary.PathContingency = Convert.ToString(row["CONTINGENCYPATH"]);
                    Formulary.PathContingencyVerso = Convert.ToString(row["CONTINGENCYPATHVERSO"]);
                    if (!(row["NITEMSCONTING"] == DBNull.Value))
                        Formulary.NumberItemsContingency = (int)Convert.ToInt16(row["NITEMSCONTING"]);
                    if (!(row["NITEMSDUPLEXCONTING"] == DBNull.Value))
                        Formulary.NumberItemsFirstPageDuplexContingency = Convert.ToInt32(row["NITEMSDUPLEXCONTING"]);
                    if (!(row["NITEMSCONTINGVERSO"] == DBNull.Value))
                        Formulary.NumberItemsContingencyVerso = (int)Convert.ToInt16(row["NITEMSCONTINGVERSO"]);
                    // Through Convert.ToString, null tags come back as "", so formularies loaded
                    // here always reach CheckForm with non-null tags, which it trims without
                    // checking.
                    Formulary.InitialTag = Convert.ToString(row["initialTag"]);
                    Formulary.FinalTag = Convert.ToString(row["finalTag"]);
                    // This column has no DBNull guard, and Convert.ToInt32(DBNull.Value) throws
                    // InvalidCastException, so every row must carry a danfe value. Only 1 maps to
                    // true; 0, 2 or any other number gives false.
                    var danfe = Convert.ToInt32(row["danfe"]) == 1 ? true : false;
                    Formulary.IsDanfe = danfe;
					
					// Same 1-means-true mapping as danfe, but null is accepted here and gives
					// false.
					if(row["insertincold"]!=DBNull.Value)
						Formulary.InsertInCold = Convert.ToInt32(row["insertincold"]) == 1 ? true : false;
					else
						Formulary.InsertInCold = false;

                    // Convert.ToBoolean maps numeric zero to false and any other number to true,
                    // and accepts a stored boolean directly. DBNull.Value throws, so NOTPRINT must
                    // be set on every row.
                    Formulary.NotPrint = Convert.ToBoolean(row["NOTPRINT"]);
                    // The value goes through its string form: "3" becomes 3, while a null column
                    // becomes "" and Convert.ToInt32("") throws FormatException. CheckForm rejects
                    // an Norder of 0 or less.
                    Formulary.Norder = Convert.ToInt32(row["norder"].ToString());
                    // RawData and RawDataContingency are the strings that CheckForm searches for
                    // the "#pcl5:" and "duplex=" markers when deciding whether verso forms are
                    // consistent.
                    Formulary.RawData = Convert.ToString(row["rawdata"]);
                    Formulary.RawDataContingency = Convert.ToString(row["rawdataContingency"]);
                    Formulary.WaterMark = Convert.ToString(row["WaterMark"]);
                    Formulary.PjlHeaderData = Convert.ToString(row["PJLHEADERDATA"]);
                    Formulary.PjlFooterData = Convert.ToString(row["PJLFOOTERDATA"]);
                    // The DBNull test runs first and short-circuits, so a null column yields false
                    // without calling ToBoolean.
                    Formulary.RuntimeChoiced = row["RuntimeChoiced"] != DBNull.Value && Convert.ToBoolean(row["RuntimeChoiced"]);

                    // Every formulary in the result, children included, shares the TorrelioJob
                    // instance passed in.
                    Formulary.TorrelioJob = TorrelioJob;
                    // A null total becomes 0. CheckForm rejects TotalPrint <= 0, so such a row
                    // cannot pass validation until the value is set.
                    Formulary.TotalPrint = row["totalPrint"] != DBNull.Value ? Convert.ToInt32(row["totalPrint"]) : 0;
                    // DataRow.IsNull is the same test as comparing with DBNull.Value. When the
                    // column is null, RemoveBlankSpaces keeps its default.
                    if(!row.IsNull("REMOVEBLANKSPACES"))
                        Formulary.RemoveBlankSpaces = Convert.ToBoolean(row["REMOVEBLANKSPACES"]);
                    // A new MapperServiceImpl is created for each row that has a mapper, so N such
                    // rows mean N separate mapper lookups. The id goes through Convert.ToInt16 and
                    // has the same ±32767 limit as the counts.
                    if (!(row["mapperId"] == DBNull.Value))
                    {
                        MapperServiceImpl mapperServiceImpl = new MapperServiceImpl();
                        Formulary.Mapper = mapperServiceImpl.GetMapper(Convert.ToInt16(row["mapperId"]));
                    }

                    // Only the id and name of the fetched printer are kept, wrapped in a
                    // FormularyPrinter. The rest of the PrinterVO is dropped once the row is
                    // mapped.
                    if (!(row["printerId"] == DBNull.Value))
                    {
                        PrinterServiceImpl printerServiceImpl = new PrinterServiceImpl();
                        JalvaTec.eForms.VO.Printer.PrinterVO functionalPrinter = printerServiceImpl.GetPrinter(Convert.ToInt16(row["printerId"]), JalvaTec.eForms.VO.Util.InitField.iTextOpt);
                        Formulary.Printer = new FormularyPrinter(functionalPrinter.id, functionalPrinter.name);
                    }

                    // DBNull.Value.ToString() is "", so a null column skips the lookup. When the
                    // column has a value, its text must be a plain integer for int.Parse, and the
                    // service's result must actually be an OutputConnectionVO, or the cast throws
                    // InvalidCastException.
                    if(row["COLDCONNECTIONID"].ToString().Length > 0)
                    {
                        OuputConnectionServiceImpl outputService = new OuputConnectionServiceImpl();
                        Formulary.ColdConnection = (JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionVO)outputService.FindColdByCode(int.Parse(row["COLDCONNECTIONID"].ToString()));
                    }

                    // The contingency printer is resolved exactly like the main printer above,
                    // through its own PrinterServiceImpl instance.
                    if (!(row["printerContingencyId"] == DBNull.Value))
                    {
                        PrinterServiceImpl printerServiceImpl = new PrinterServiceImpl();
                        JalvaTec.eForms.VO.Printer.PrinterVO functionalPrinter = printerServiceImpl.GetPrinter(Convert.ToInt16(row["printerContingencyId"]), JalvaTec.eForms.VO.Util.InitField.iTextOpt);
                        Formulary.PrinterContingency = new FormularyPrinter(functionalPrinter.id, functionalPrinter.name);
                    }

                    //Obtem os formularios filhos
                    Formulary.Formularies = GetFormularyChilds(Dao, Formulary);

                    //Obtém os campos automáticos do formulário
                    var str_encoded = row["automaticFields"] != DBNull.Value ? (string)row["automaticFields"] : string.Empty;
                    // The column is cast with (string), not converted, so a non-null value must
                    // already be a string. The decoded fields are appended to whatever
                    // AutomaticFields already holds on the new object.
                    if (str_encoded != string.Empty)
                        Formulary.AutomaticFields.AddRange(Dao.DecodeAutomaticFields(str_encoded));


                    // Child formularies were attached before this Add, so each entry in the list
                    // already carries its whole subtree. The list itself holds only the rows
                    // returned by the null-parent query.
                    Formularies.Add(Formulary);
                }
            }
            // The return happens after the using block, so the connection stays open across the
            // recursive child queries and is disposed only once the whole tree is built.
            return Formularies;
        }


        /// <summary>
        /// Method used to obtain a list of formularies childs for a specific job.
        /// </summary>
        /// <param name="objJobDAO">DAO used to query the formularies</param>
        /// <param name="parentFormulary">Parent formulary whose childs will be loaded</param>
        /// <returns>Returns the list of child formularies that was found</returns>
        private List<FormularyDefault> GetFormularyChilds(IJobDAO objJobDAO, FormularyVO parentFormulary)
        {
            // Depth-first loader. For each row of the parent's child query it builds a
            // FormularyVO, links it to the parent, loads its own children recursively, and only
            // then adds it. The whole tree is read through the caller's DAO and connection, and
            // recursion ends only when a query returns no rows.
            List<FormularyDefault> Formularies = new List<FormularyDefault>();

            // The job id comes from the parent, so every level of the tree queries the same job.
            // Unlike the top-level call, the parent object is passed as the second argument.
            DataSet Ds = objJobDAO.GetFormulary(parentFormulary.TorrelioJob.id, parentFormulary);
            foreach (DataRow row in Ds.Tables[0].Rows)
            {
                FormularyVO Formulary = new FormularyVO();
                Formulary.Id = Convert.ToInt32(row["id"]);
                // Same ".pdf" completion rule as the top-level loader: "Guia" becomes "Guia.pdf",
                // and paths already containing ".pdf" in any case are kept.
                Formulary.Path = Convert.ToString(row["path"]).ToLower().Contains(".pdf") ? Convert.ToString(row["path"]) : (Convert.ToString(row["path"]) + ".pdf");
                Formulary.PathVerso = row["pathverso"] != DBNull.Value ? Convert.ToString(row["pathverso"]) : string.Empty;
                // Unlike the top-level loader, this test does not consult the central-ambient
                // flag. Under ConnectorSqlServerProvider, children therefore read the landscape
                // and without-delivery columns even when their top-level parent did not.
                if ((DatabaseContext.Instance.Provider is ConnectorSqlServerProvider || DatabaseContext.Instance.Provider is PlataformaConnectorSqlServerProvider))
                {
                    Formulary.PathWithoutDeliveryOrWithdraw = row["WITHOUTDELIVERYORWITHDRAWPATH"] != DBNull.Value ? Convert.ToString(row["WITHOUTDELIVERYORWITHDRAWPATH"]) : string.Empty;
                    if (!(row["WITHOUTDELIVERYORWITHDRAWITENS"] == DBNull.Value))
                        Formulary.NumberItemsWithoutDeliveryOrWithdraw = (int)Convert.ToInt16(row["WITHOUTDELIVERYORWITHDRAWITENS"]);
                    Formulary.PathWithoutDeliveryOrWithdrawLandscape = row["WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE"] != DBNull.Value ? Convert.ToString(row["WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE"]) : string.Empty;
                    if (!(row["WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE"] == DBNull.Value))
                        Formulary.NumberItemsWithoutDeliveryOrWithdrawLandscape = (int)Convert.ToInt16(row["WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE"]);
                    Formulary.PathLandscape = row["landscapepath"] != DBNull.Value ? Convert.ToString(row["landscapepath"]) : string.Empty;
                    if (!(row["landscapenumberItems"] == DBNull.Value))
                        Formulary.NumberItemsLandscape = (int)Convert.ToInt16(row["landscapenumberItems"]);
                    // A null column gives "" through Convert.ToString, the same as in the
                    // top-level mapping.
                    Formulary.PathContingencyLandscape = Convert.ToString(row["LANDSCAPECONTINGENCYPATH"]);
                    if (!(row["LANDSCAPENITEMSCONTING"] == DBNull.Value))
                        Formulary.NumberItemsContingencyLandscape = (int)Convert.ToInt16(row["LANDSCAPENITEMSCONTING"]);
                    Formulary.TotalPrintLandscape = row["LANDSCAPETOTALPRINT"] != DBNull.Value ? Convert.ToInt32(row["LANDSCAPETOTALPRINT"]) : 0;

                    // Child FormularyType is set only inside this provider branch. Under any other
                    // provider it keeps the FormularyVO default.
                    if (!(row["formularytype"] == DBNull.Value))
                        Formulary.FormularyType = (int)Convert.ToInt16(row["formularytype"]);
                }
                // Same Int16 conversion as the parent rows: a stored count outside ±32767 throws
                // OverflowException, and null leaves the default.
                if (!(row["numberItems"] == DBNull.Value))
                    Formulary.NumberItems = (int)Convert.ToInt16(row["numberItems"]);
                if (!(row["numberItemsverso"] == DBNull.Value))
                    Formulary.NumberItemsVerso = (int)Convert.ToInt16(row["numberItemsverso"]);
                if (!(row["NUMBERITEMSDUPLEX"] == DBNull.Value))
                    Formulary.NumberItemsFirstPageDuplex = Convert.ToInt32(row["NUMBERITEMSDUPLEX"]);
                Formulary.PathContingency = Convert.ToString(row["CONTINGENCYPATH"]);
                Formulary.PathContingencyVerso = Convert.ToString(row["CONTINGENCYPATHVERSO"]);
                if (!(row["NITEMSCONTING"] == DBNull.Value))
                    Formulary.NumberItemsContingency = (int)Convert.ToInt16(row["NITEMSCONTING"]);
                if (!(row["NITEMSDUPLEXCONTING"] == DBNull.Value))
                    Formulary.NumberItemsFirstPageDuplexContingency = Convert.ToInt32(row["NITEMSDUPLEXCONTING"]);
                if (!(row["NITEMSCONTINGVERSO"] == DBNull.Value))
                    Formulary.NumberItemsContingencyVerso = (int)Convert.ToInt16(row["NITEMSCONTINGVERSO"]);
                Formulary.InitialTag = Convert.ToString(row["initialTag"]);
                Formulary.FinalTag = Convert.ToString(row["finalTag"]);
                // As for top-level rows, danfe must be non-null, and only 1 maps to true.
                var danfe = Convert.ToInt32(row["danfe"]) == 1 ? true : false;
                Formulary.IsDanfe = danfe;
                // A single expression with the same result as the parent's if/else: null or any
                // value other than 1 gives false.
                Formulary.InsertInCold = row["insertincold"] != DBNull.Value && Convert.ToInt32(row["insertincold"]) == 1;
                Formulary.NotPrint = Convert.ToBoolean(row["NOTPRINT"]);
                // int.Parse of the string form: a null norder becomes "" and throws
                // FormatException, so every child row needs an order.
                Formulary.Norder = int.Parse(row["norder"].ToString());
                Formulary.RawData = Convert.ToString(row["rawdata"]);
                Formulary.RawDataContingency = Convert.ToString(row["rawdataContingency"]);
                Formulary.WaterMark = Convert.ToString(row["WaterMark"]);

                // Children share the parent's job instance, and ParentFormulary points back to the
                // parent object. Parent.Formularies and child.ParentFormulary therefore form a
                // two-way link in the object graph.
                Formulary.TorrelioJob = parentFormulary.TorrelioJob;
                Formulary.ParentFormulary = (FormularyDefault)parentFormulary;
                // A null total becomes 0 here as well, which CheckForm would later reject.
                Formulary.TotalPrint = row["totalPrint"] != DBNull.Value ? Convert.ToInt32(row["totalPrint"]) : 0;
                Formulary.PjlHeaderData = Convert.ToString(row["PJLHEADERDATA"]);
                Formulary.PjlFooterData = Convert.ToString(row["PJLFOOTERDATA"]);
                Formulary.RuntimeChoiced = row["RuntimeChoiced"] != DBNull.Value && Convert.ToBoolean(row["RuntimeChoiced"]);
                if (!row.IsNull("REMOVEBLANKSPACES"))
                    Formulary.RemoveBlankSpaces = Convert.ToBoolean(row["REMOVEBLANKSPACES"]);
                // Mapper, printers and cold connection are resolved per child row exactly as for
                // top-level rows, each through a new service instance.
                if (!(row["mapperId"] == DBNull.Value))
                {
                    MapperServiceImpl mapperServiceImpl = new MapperServiceImpl();
                    Formulary.Mapper = mapperServiceImpl.GetMapper(Convert.ToInt16(row["mapperId"]));
                }

                if (!(row["printerId"] == DBNull.Value))
                {
                    PrinterServiceImpl printerServiceImpl = new PrinterServiceImpl();
                    JalvaTec.eForms.VO.Printer.PrinterVO functionalPrinter = printerServiceImpl.GetPrinter(Convert.ToInt16(row["printerId"]), JalvaTec.eForms.VO.Util.InitField.iTextOpt);
                    Formulary.Printer = new FormularyPrinter(functionalPrinter.id, functionalPrinter.name);
                }

                if (!(row["printerContingencyId"] == DBNull.Value))
                {
                    PrinterServiceImpl printerServiceImpl = new PrinterServiceImpl();
                    JalvaTec.eForms.VO.Printer.PrinterVO functionalPrinter = printerServiceImpl.GetPrinter(Convert.ToInt16(row["printerContingencyId"]), JalvaTec.eForms.VO.Util.InitField.iTextOpt);
                    Formulary.PrinterContingency = new FormularyPrinter(functionalPrinter.id, functionalPrinter.name);
                }

                if (row["COLDCONNECTIONID"].ToString().Length > 0)
                {
                    OuputConnectionServiceImpl outputService = new OuputConnectionServiceImpl();
                    Formulary.ColdConnection = (JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionVO)outputService.FindColdByCode(int.Parse(row["COLDCONNECTIONID"].ToString()));
                }
                //Obtém os campos automáticos do formulário
                var str_encoded = row["automaticFields"] != DBNull.Value ? (string)row["automaticFields"] : string.Empty;
                // Here automatic fields are decoded before the child's subtree is loaded. The two
                // steps do not depend on each other, so their order does not affect the result.
                if (str_encoded != string.Empty)
                    Formulary.AutomaticFields.AddRange(objJobDAO.DecodeAutomaticFields(str_encoded));

                //Obtem os formularios filhos dos filhos
                Formulary.Formularies = GetFormularyChilds(objJobDAO, Formulary);

                // Added only after its own subtree is complete, so the returned list mirrors the
                // database tree in row order at each level.
                Formularies.Add(Formulary);

            }

            return Formularies;
        }

        /// <summary>
        /// Returns the raw DataSet from a four-argument DAO overload and does no mapping. A DataSet
        /// holds its rows in memory, so the caller can still read it after the using block has
        /// disposed the connection.
        /// </summary>
        public DataSet GetFormularys(int id, int nddjobid)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                // The -1 and false arguments are passed through unchanged; what they select is
                // decided inside the DAO.
                return Dao.GetFormulary(id, nddjobid,-1,false);
            }
        }

        /// <summary>
        /// Method used tp find a formulary using it is primary key.
        /// </summary>
        /// <param name="id">Must contains a valid value for the formulary.id column</param>
        /// <returns>Returns an FormularyVO object instance with the values that was found.</returns>
        public FormularyVO FindFormularyByCode(int id)
        {
            // The DAO builds the FormularyVO itself. None of the row mapping, child loading or
            // service lookups done in GetFormularys happens here.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                return Dao.FindFormularyById(id);
            }
        }

        /// <summary>
        /// Method used to update the values of an existing formulary folio.
        /// </summary>
        /// <param name="Formulary">Must be a instance of the formulary object property filled</param>
        public void SetFormulary(FormularyVO Formulary)
        {
            // Unlike the CTe and MDFe setters, this update refreshes no cache; it only writes
            // through the DAO.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.SetFormulary(Formulary);
            }
        }

        /// <summary>
        /// Method used to update the formulary parent Id.
        /// </summary>
        /// <param name="id">Primary key of the formulary</param>
        public void UpdateParentId(int id)
        {
            // Only the formulary's id reaches the DAO; which parent value gets written is decided
            // there.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.UpdateParentId(id);
            }
        }

        /// <summary>
        /// Method used to remove a specific formulary using it is primary key.
        /// </summary>
        /// <param name="Formulary">Must contains the formulary id property with a valid number.</param>
        public void RemoveFormulary(FormularyVO Formulary)
        {
            // Only Formulary.Id is used, so the rest of the object may be incomplete, but the
            // argument itself must be non-null.
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.RemoveFormulary(Formulary.Id);
            }
        }

        /// <summary>
        /// Checks a plain formulary in memory and throws BusinessException with a Portuguese
        /// message at the first rule that fails, so the order of the checks decides which message
        /// the user sees. It reads GeneralSettings and the job's runtime type but never the
        /// database. Path and both tags are dereferenced, and so is RawData for DANFE formularies
        /// of NFe jobs, so these must be non-null; formularies from GetFormularys already carry ""
        /// for null columns.
        /// </summary>
        public void CheckForm(FormularyVO form)
        {
            // The order must be at least 1; both 0 and negative values are rejected.
            if (form.Norder <= 0)
            {
                throw new BusinessException("A ordem do formulário deve receber um valor maior que 0");
            }

            // IsNullOrEmpty lets a whitespace-only path through this check. The "&" test further
            // down still applies to it.
            if (string.IsNullOrEmpty(form.Path))
            {
                throw new BusinessException("O caminho do formulário deve estar preenchido");
            }

            // Under central ambient, type-0 formularies must also have a landscape path. The two
            // without-delivery forms are optional, but once a path is set its item count must be
            // positive: PathWithoutDeliveryOrWithdraw "x.pdf" with a count of 0 throws.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (form.FormularyType == 0)
                {
                    if (string.IsNullOrEmpty(form.PathLandscape))
                    {
                        throw new BusinessException("O caminho do formulário paisagem deve estar preenchido");
                    }

                    if (!(String.IsNullOrEmpty(form.PathWithoutDeliveryOrWithdraw)) && form.NumberItemsWithoutDeliveryOrWithdraw <= 0)
                    {
                        throw new BusinessException("A quantidade de itens do formulário sem mapeamento dos campos de entrega e retirada deve ser maior que 0");
                    }

                    if (!(String.IsNullOrEmpty(form.PathWithoutDeliveryOrWithdrawLandscape)) && form.NumberItemsWithoutDeliveryOrWithdrawLandscape <= 0)
                    {
                        throw new BusinessException("A quantidade de itens do formulário paisagem sem mapeamento dos campos de entrega e retirada deve ser maior que 0");
                    }
                }
            }

            // The ampersand ban applies to the main Path only; verso, landscape and contingency
            // paths are not tested for it here. "a&b.pdf" is rejected.
            if (form.Path.Contains("&"))
            {
                throw new BusinessException("Existem caratecteres inválidos no nome do arquivo");
            }

            // The copy count must be positive. Rows loaded with a null totalPrint carry 0 and fail
            // here.
            if (form.TotalPrint <= 0)
            {
                throw new BusinessException("O campo número de impressões deve receber um valor maior que 0");
            }

            // The `is` test is false for a null job and for any job type other than
            // TorrelioNfeJobVO, so such formularies skip every NFe-specific rule in this block and
            // in the later contingency block.
            if (form.TorrelioJob is TorrelioNfeJobVO)
            {
                if (form.IsDanfe)
                {
                    if (form.NumberItems <= 0)
                    {
                        throw new BusinessException("O número de ítens no formulário deve receber um valor maior que 0");
                    }

                    // For NFe DANFE formularies under central ambient, the same without-delivery
                    // rules as above are applied again, and type 0 additionally needs a positive
                    // landscape item count.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        if (form.FormularyType == 0)
                        {
                            if (form.NumberItemsLandscape <= 0)
                            {
                                throw new BusinessException("O número de ítens no formulário paisagem deve receber um valor maior que 0");
                            }

                            if (!(String.IsNullOrEmpty(form.PathWithoutDeliveryOrWithdraw)) && form.NumberItemsWithoutDeliveryOrWithdraw <= 0)
                            {
                                throw new BusinessException("A quantidade de itens do formulário sem mapeamento dos campos de entrega e retirada deve ser maior que 0");
                            }

                            if (!(String.IsNullOrEmpty(form.PathWithoutDeliveryOrWithdrawLandscape)) && form.NumberItemsWithoutDeliveryOrWithdrawLandscape <= 0)
                            {
                                throw new BusinessException("A quantidade de itens do formulário paisagem sem mapeamento dos campos de entrega e retirada deve ser maior que 0");
                            }
                        }
                    }

                    // A verso counts as present only when it is non-whitespace. RawData must then
                    // contain both "#pcl5:" and "duplex=", tested as separate substrings.
                    // "#pcl5:duplex=1" passes, while "#pcl5:copies=2" with a verso set throws.
                    if (form.PathVerso != null && !string.IsNullOrWhiteSpace(form.PathVerso))
                    {
                        if (form.NumberItemsVerso <= 0)
                        {
                            throw new BusinessException("O número de ítens no formulário verso deve receber um valor maior que 0");
                        }

                        if (!form.RawData.Contains("#pcl5:") || !form.RawData.Contains("duplex="))
                        {
                            throw new BusinessException("Se informado o formulário verso também deve ser informado o comando de impressão #pcl5:duplex=");
                        }
                    }
                    else
                    {
                        // The reverse rule: without a verso, RawData must not hold both markers.
                        // Declaring duplex printing with no back-side form is rejected.
                        if (form.RawData.Contains("#pcl5:") && form.RawData.Contains("duplex="))
                        {
                            throw new BusinessException("Se informado o comando de impressão #pcl5:duplex= também de ser cadastrado o formulário verso");
                        }
                    }
                }
            }

            // Applies only when a non-blank initial tag is given and the formulary is not
            // runtime-chosen. Both tags must then start with "[@" and end with "@]", and the final
            // tag is mandatory. The format checks use the untrimmed value, so " [@A@]" fails even
            // though its trimmed length passed: "[@INICIO@]" is accepted, "[@INICIO]" is not.
            if (form.InitialTag.Trim().Length > 0 && !form.RuntimeChoiced)
            {
                if (!form.InitialTag.StartsWith("[@"))
                {
                    throw new BusinessException("O campo tag inicial digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
                }

                if (!form.InitialTag.EndsWith("@]"))
                {
                    throw new BusinessException("O campo tag inicial digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
                }

                if (string.IsNullOrEmpty(form.FinalTag))
                    throw new BusinessException("Se o campo \"Tag inicial\" estiver cadastrado é necessário o preenchimento do campo \"Tag final\"");

                if (!form.FinalTag.StartsWith("[@"))
                {
                    throw new BusinessException("O campo tag final digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
                }

                if (!form.FinalTag.EndsWith("@]"))
                {
                    throw new BusinessException("O campo tag final digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
                }
            }

            // A final tag given without an initial tag is still format-checked, again only for
            // formularies that are not runtime-chosen.
            if (form.FinalTag.Trim().Length > 0 && !form.RuntimeChoiced)
            {
                if (!form.FinalTag.StartsWith("[@"))
                {
                    throw new BusinessException("O campo tag final digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
                }

                if (!form.FinalTag.EndsWith("@]"))
                {
                    throw new BusinessException("O campo tag final digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
                }
            }

            // A runtime-chosen formulary must still name an initial tag, but its format is not
            // checked because the checks above were skipped for it.
            if (form.InitialTag.Trim() == "" && form.RuntimeChoiced)
            {
                throw new BusinessException("O campo tag inicial deve ser informado");
            }

            // A mapper may be omitted only for DANFE or runtime-chosen formularies; every other
            // formulary needs one.
            if (form.Mapper == null && !form.IsDanfe && !form.RuntimeChoiced)
            {
                throw new BusinessException("Um mapeador deve ser selecionado");
            }

            // A printer is required regardless of job type or DANFE flag.
            if (form.Printer == null)
            {
                throw new BusinessException("Uma impressora deve ser selecionada");
            }

            // Second NFe block, which runs after the general rules. DANFE formularies must also
            // have a contingency printer.
            if (form.TorrelioJob is TorrelioNfeJobVO)
            {
                if (form.IsDanfe)
                {
                    if (form.PrinterContingency == null)
                        throw new BusinessException("Uma impressora de contingência deve ser selecionada");

                    // Under central ambient, the contingency landscape form is optional, but when
                    // its path is set it needs a positive item count.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        if (!String.IsNullOrEmpty(form.PathWithoutDeliveryOrWithdraw) && form.NumberItemsWithoutDeliveryOrWithdraw <= 0)
                            throw new BusinessException("O número de ítens no formulário sem campos de entrega ou retirada deve receber um valor maior que 0");

                        if (!String.IsNullOrEmpty(form.PathContingencyLandscape) && form.NumberItemsContingencyLandscape <= 0)
                            throw new BusinessException("O número de ítens no formulário paisagem de contingência deve receber um valor maior que 0");
                    }

                    // Contingency rules mirror the main verso rules. A contingency path needs a
                    // positive count, and a contingency verso must match the presence of "#pcl5:"
                    // and "duplex=" in RawDataContingency in both directions.
                    if (!string.IsNullOrEmpty(form.PathContingency))
                    {
                        if (form.NumberItemsContingency <= 0)
                            throw new BusinessException("O número de ítens no formulário de contingência deve receber um valor maior que 0");

                        if (form.PathContingencyVerso != null && !string.IsNullOrWhiteSpace(form.PathContingencyVerso))
                        {
                            if (form.NumberItemsContingencyVerso <= 0)
                            {
                                throw new BusinessException("O número de ítens no formulário verso de contingência deve receber um valor maior que 0");
                            }

                            if (!form.RawDataContingency.Contains("#pcl5:") || !form.RawDataContingency.Contains("duplex="))
                            {
                                throw new BusinessException("Se informado o formulário verso contingência também informar o comando de impressão contingência #pcl5:duplex=");
                            }
                        }
                        else
                        {
                            if (form.RawDataContingency.Contains("#pcl5:") && form.RawDataContingency.Contains("duplex="))
                            {
                                throw new BusinessException("Se informado o comando de impressão contingência #pcl5:duplex= também cadastrar o formulário verso contingência");
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// The id starts at 0 and is replaced by the DAO's key inside the using block. If the DAO
        /// throws, the exception leaves the method before either cache is touched.
        /// </summary>
        public int AddCTeFormulary(FormularyCTe Formulary)
        {
            int id = 0;
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                id = Dao.AddCTeFormulary(Formulary);
            }

            // The caches are refreshed only after the connection has been disposed and the insert
            // has succeeded: out cache first, then entry cache.
            OutCacheUpdater.UpdateCTeFormulary(Formulary);
            EntryCacheUpdater.UpdateCTeFormulary(Formulary);

            return id;
        }

        /// <summary>
        /// The DAO returns the CTe list already built; no row mapping or service lookups happen
        /// here.
        /// </summary>
        public List<FormularyCTe> GetCTeFormularys()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                return Dao.GetCTeFormularys();
            }
        }

        /// <summary>
        /// As on insert, the caches are refreshed after the update, and only if the DAO call did
        /// not throw.
        /// </summary>
        public void SetCTeFormulary(FormularyCTe Formulary)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.SetCTeFormulary(Formulary);
            }
            OutCacheUpdater.UpdateCTeFormulary(Formulary);
            EntryCacheUpdater.UpdateCTeFormulary(Formulary);
        }

        /// <summary>
        /// The removed formulary is still handed to both cache updaters after deletion. What they
        /// do with an object that no longer exists in the database is decided inside the updaters.
        /// </summary>
        public void RemoveCTeFormulary(FormularyCTe Formulary)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.RemoveCTeFormulary(Formulary.Id);
            }

            OutCacheUpdater.UpdateCTeFormulary(Formulary);
            EntryCacheUpdater.UpdateCTeFormulary(Formulary);
        }

        /// <summary>
        /// Checks a CTe formulary section by section, throwing at the first rule that fails. After
        /// the settings-name rules, each transport modal is checked only when at least one of its
        /// fields is filled, so unused modals can stay blank. Config and every modal object must be
        /// non-null, since all of them are read unconditionally.
        /// </summary>
        public void CheckFormCTe(FormularyCTe form)
        {
            if (String.IsNullOrEmpty(form.Config.SettingsName))
            {
                throw new BusinessException("O nome da configuração deve estar preenchido");
            }
            // Only single and double quotes are rejected; every other character passes this check.
            if(form.Config.SettingsName.Contains("'") || form.Config.SettingsName.Contains("\""))
            {
                throw new BusinessException("O nome da configuração deve conter apenas letras (maiúsculas ou minúsculas), números ou espaços.");
            }
            // Each "A || (A != null && A.Trim() non-empty)" pair reduces to "the name is
            // non-empty", and whitespace counts as filled. The negated conjunction is true when
            // any listed name is filled or any listed count is positive, so the block is skipped
            // only when the whole road section is blank. Example: a form whose only road value is
            // DocOriginNumberItemsSecondPage = 3 enters the block and fails on the missing
            // standard second-copy file.
            if (!(!(!string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage) || (form.RoadModal.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage) || (form.RoadModal.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.RoadModal.FractionedBurden.FileNameFirstPage) || (form.RoadModal.FractionedBurden.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.FractionedBurden.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.FractionedBurden.FileNameSecondPage) || (form.RoadModal.FractionedBurden.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.FractionedBurden.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.RoadModal.ClosedBurden.FileNameFirstPage) || (form.RoadModal.ClosedBurden.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.ClosedBurden.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.ClosedBurden.FileNameSecondPage) || (form.RoadModal.ClosedBurden.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.ClosedBurden.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.RoadModal.DangerousBurden.FileNameFirstPage) || (form.RoadModal.DangerousBurden.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.DangerousBurden.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.DangerousBurden.FileNameSecondPage) || (form.RoadModal.DangerousBurden.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.DangerousBurden.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage > 0) &&
                !(form.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage > 0) &&
                !(form.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.RoadModal.FractionedDangerousBurden.FileNameFirstPage) || (form.RoadModal.FractionedDangerousBurden.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.FractionedDangerousBurden.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.FractionedDangerousBurden.FileNameSecondPage) || (form.RoadModal.FractionedDangerousBurden.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.FractionedDangerousBurden.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage > 0) &&
                !(form.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage > 0) &&
                !(form.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.RoadModal.NewVehiclesClosed.FileNameFirstPage) || (form.RoadModal.NewVehiclesClosed.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.NewVehiclesClosed.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.NewVehiclesClosed.FileNameSecondPage) || (form.RoadModal.NewVehiclesClosed.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.NewVehiclesClosed.FileNameSecondPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.NewVehiclesFractioned.FileNameFirstPage) || (form.RoadModal.NewVehiclesFractioned.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.NewVehiclesFractioned.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.NewVehiclesFractioned.FileNameSecondPage) || (form.RoadModal.NewVehiclesFractioned.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.NewVehiclesFractioned.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage > 0) &&
                !(form.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage > 0) &&
                !(form.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage > 0) &&
                !(form.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPage > 0) &&
                !(form.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPage > 0)) ||
                (form.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPage > 0))
            {
                // Once the road section is active, the standard second copy is mandatory, must
                // contain no "&", and needs a positive originating-document count.
                if (string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage))
                    throw new BusinessException("Rodoviário 2.00: O formulário 2ª via padrão deve ser informado");
                if (form.RoadModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Rodoviário 2.00: Existem caracteres inválidos no nome do formulário 2ª via padrão");
                if (!(form.RoadModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 2ª via padrão deve ser maior que zero");

                // At least one of the six burden first-copy files must be set.
                // RoadModal.FileNameFirstPage itself is not one of them, so setting only that file
                // still throws here.
                if (string.IsNullOrEmpty(form.RoadModal.FractionedBurden.FileNameFirstPage) &&
                    string.IsNullOrEmpty(form.RoadModal.ClosedBurden.FileNameFirstPage) &&
                    string.IsNullOrEmpty(form.RoadModal.DangerousBurden.FileNameFirstPage) &&
                    string.IsNullOrEmpty(form.RoadModal.FractionedDangerousBurden.FileNameFirstPage) &&
                    string.IsNullOrEmpty(form.RoadModal.NewVehiclesClosed.FileNameFirstPage) &&
                    string.IsNullOrEmpty(form.RoadModal.NewVehiclesFractioned.FileNameFirstPage))
                    throw new BusinessException("Rodoviário 2.00: Ao menos uma 1ª via deve ser informada");

                // For fractioned and closed burden, each file that is given needs a positive
                // originating-document count for its own copy. A count without a file is not
                // rejected here.
                if (!string.IsNullOrEmpty(form.RoadModal.FractionedBurden.FileNameFirstPage) && !(form.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 1ª via carga fracionada deve ser maior que zero");
                if (!string.IsNullOrEmpty(form.RoadModal.FractionedBurden.FileNameSecondPage) && !(form.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 2ª via carga fracionada deve ser maior que zero");

                if (!string.IsNullOrEmpty(form.RoadModal.ClosedBurden.FileNameFirstPage) && !(form.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 1ª via carga fechada deve ser maior que zero");
                if (!string.IsNullOrEmpty(form.RoadModal.ClosedBurden.FileNameSecondPage) && !(form.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 2ª via carga fechada deve ser maior que zero");

                // A dangerous-burden first copy requires positive dangerous-product counts for
                // both copies, even when no dangerous second-copy file is given.
                if (!string.IsNullOrEmpty(form.RoadModal.DangerousBurden.FileNameFirstPage))
                {
                    if (!(form.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 1ª via carga perigosa fechada deve ser maior que zero");
                    if (!(form.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de produtos perigosos da 1ª via carga perigosa fechada deve ser maior que zero");
                    if (!(form.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de produtos perigosos da 2ª via carga perigosa fechada deve ser maior que zero");
                }
                if (!string.IsNullOrEmpty(form.RoadModal.DangerousBurden.FileNameSecondPage) && !(form.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 2ª via carga perigosa fechada deve ser maior que zero");

                if (!string.IsNullOrEmpty(form.RoadModal.FractionedDangerousBurden.FileNameFirstPage))
                {
                    if (!(form.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 1ª via carga perigosa fracionada deve ser maior que zero");
                    if (!(form.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de produtos perigosos da 1ª via carga perigosa fracionada deve ser maior que zero");
                    if (!(form.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de produtos perigosos da 2ª via carga perigosa fracionada deve ser maior que zero");
                }
                if (!string.IsNullOrEmpty(form.RoadModal.FractionedDangerousBurden.FileNameSecondPage) && !(form.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 2ª via carga perigosa fracionada deve ser maior que zero");

                // The closed and fractioned new-vehicle first copies each require an
                // originating-document count and vehicle counts for both copies, and both use the
                // same messages.
                if (!string.IsNullOrEmpty(form.RoadModal.NewVehiclesClosed.FileNameFirstPage))
                {
                    if (!(form.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 1ª via veículos novos deve ser maior que zero");
                    if (!(form.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de veículos da 1ª via de veículos novos deve ser maior que zero");
                    if (!(form.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de veículos da 2ª via de veículos novos deve ser maior que zero");
                }

                if (!string.IsNullOrEmpty(form.RoadModal.NewVehiclesFractioned.FileNameFirstPage))
                {
                    if (!(form.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 1ª via veículos novos deve ser maior que zero");
                    if (!(form.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de veículos da 1ª via de veículos novos deve ser maior que zero");
                    if (!(form.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPage > 0))
                        throw new BusinessException("Rodoviário 2.00: A quantidade de veículos da 2ª via de veículos novos deve ser maior que zero");
                }

                // Either new-vehicle second-copy file without a positive document count throws the
                // same shared message, so the text does not say which variant failed.
                if ((!string.IsNullOrEmpty(form.RoadModal.NewVehiclesClosed.FileNameSecondPage) &&
                    form.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage <= 0) ||
                    (!string.IsNullOrEmpty(form.RoadModal.NewVehiclesFractioned.FileNameSecondPage) &&
                    form.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPage <= 0))
                    throw new BusinessException("Rodoviário 2.00: A quantidade de documentos originários da 2ª via veículos novos deve ser maior que zero");
            }

            // Same trigger shape for the separate 3.00 road section: the block runs when any
            // Burden or NewVehicles file name is filled or any of their document or vehicle counts
            // is positive.
            if (!(!(!string.IsNullOrEmpty(form.RoadModal300.Burden.FileNameFirstPage) || (form.RoadModal300.Burden.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal300.Burden.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal300.Burden.FileNameSecondPage) || (form.RoadModal300.Burden.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal300.Burden.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal300.Burden.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal300.Burden.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.RoadModal300.NewVehicles.FileNameFirstPage) || (form.RoadModal300.NewVehicles.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal300.NewVehicles.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal300.NewVehicles.FileNameSecondPage) || (form.RoadModal300.NewVehicles.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal300.NewVehicles.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPage > 0) &&
                form.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPage <= 0) ||
                form.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPage > 0)
            {
                // At least one first copy, either Burden or NewVehicles, must exist, and the
                // Burden second copy is always mandatory once this section is active.
                if (string.IsNullOrEmpty(form.RoadModal300.Burden.FileNameFirstPage) &&
                    string.IsNullOrEmpty(form.RoadModal300.NewVehicles.FileNameFirstPage))
                    throw new BusinessException("Rodoviário: Ao menos uma 1ª via deve ser informada");
                if (string.IsNullOrEmpty(form.RoadModal300.Burden.FileNameSecondPage))
                    throw new BusinessException("Rodoviário: O formulário 2ª via carga deve ser informado");

                if (!string.IsNullOrEmpty(form.RoadModal300.Burden.FileNameFirstPage) && !(form.RoadModal300.Burden.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Rodoviário: A quantidade de documentos originários da 1ª via carga deve ser maior que zero");
                if (!string.IsNullOrEmpty(form.RoadModal300.Burden.FileNameSecondPage) && !(form.RoadModal300.Burden.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Rodoviário: A quantidade de documentos originários da 2ª via carga deve ser maior que zero");

                // A new-vehicle first copy also forces the new-vehicle second-copy file, together
                // with positive document and vehicle counts for the first copy.
                if (!string.IsNullOrEmpty(form.RoadModal300.NewVehicles.FileNameFirstPage))
                {
                    if (string.IsNullOrEmpty(form.RoadModal300.NewVehicles.FileNameSecondPage))
                        throw new BusinessException("Rodoviário: O formulário 2ª via veículos novos deve ser informado");
                    if (!(form.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário: A quantidade de documentos originários da 1ª via veículos novos deve ser maior que zero");
                    if (!(form.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPage > 0))
                        throw new BusinessException("Rodoviário: A quantidade de veículos da 1ª via de veículos novos deve ser maior que zero");
                }

                // A new-vehicle second-copy file needs positive document and vehicle counts for
                // its own copy.
                if (!string.IsNullOrEmpty(form.RoadModal300.NewVehicles.FileNameSecondPage))
                {
                    if (!(form.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPage > 0))
                        throw new BusinessException("Rodoviário: A quantidade de documentos originários da 2ª via veículos novos deve ser maior que zero");
                    if (!(form.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPage > 0))
                        throw new BusinessException("Rodoviário: A quantidade de veículos da 2ª via de veículos novos deve ser maior que zero");
                }
            }

            // The rail section turns active if any of its two file names, two document counts or
            // two wagon counts is set. For example, VagoesSecondPage = 2 alone enters the block
            // and then fails because the first copy is missing.
            if (!(!(!string.IsNullOrEmpty(form.RailRoadModal.FileNameSecondPage) || (form.RailRoadModal.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RailRoadModal.FileNameSecondPage.Trim()))) &&
                !(form.RailRoadModal.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.RailRoadModal.FileNameFirstPage) || (form.RailRoadModal.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RailRoadModal.FileNameFirstPage.Trim()))) &&
                !(form.RailRoadModal.DocOriginNumberItemsFirstPage > 0) &&
                form.RailRoadModal.VagoesFirstPage <= 0) ||
                form.RailRoadModal.VagoesSecondPage > 0)
            {
                // Once active, both rail copies are mandatory, must be free of "&", and need
                // positive document and wagon counts.
                if (string.IsNullOrEmpty(form.RailRoadModal.FileNameFirstPage))
                    throw new BusinessException("Ferroviário: A 1ª via deve ser informada");
                if (form.RailRoadModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("Ferroviário: Existem caracteres inválidos no nome da 1ª via");
                if (!(form.RailRoadModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Ferroviário: A quantidade de documentos originários da 1ª via deve ser maior que zero");
                if (!(form.RailRoadModal.VagoesFirstPage > 0))
                    throw new BusinessException("Ferroviário: A quantidade de vagões da 1ª via deve ser maior que zero");

                if (string.IsNullOrEmpty(form.RailRoadModal.FileNameSecondPage))
                    throw new BusinessException("Ferroviário: O formulário 2ª via padrão deve ser informado");
                if (form.RailRoadModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Ferroviário: Existem caracteres inválidos no nome do formulário de 2ª via padrão");
                if (!(form.RailRoadModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Ferroviário: A quantidade de documentos originários da 2ª via padrão deve ser maior que zero");
                if (!(form.RailRoadModal.VagoesSecondPage > 0))
                    throw new BusinessException("Ferroviário: A quantidade de vagões da 2ª via deve ser maior que zero");
            }

            // The pipeline section activates on either file name or either document count. Both
            // copies are then required, must be free of "&", and need positive document counts.
            if (!(!(!string.IsNullOrEmpty(form.WaySewerModal.FileNameSecondPage) || (form.WaySewerModal.FileNameSecondPage != null && !string.IsNullOrEmpty(form.WaySewerModal.FileNameSecondPage.Trim()))) &&
                !(form.WaySewerModal.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.WaySewerModal.FileNameFirstPage) || (form.WaySewerModal.FileNameFirstPage != null && !string.IsNullOrEmpty(form.WaySewerModal.FileNameFirstPage.Trim())))) ||
                form.WaySewerModal.DocOriginNumberItemsFirstPage > 0)
            {
                if (string.IsNullOrEmpty(form.WaySewerModal.FileNameFirstPage))
                    throw new BusinessException("Dutoviário: A 1ª via deve ser informada");
                if (form.WaySewerModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("Dutoviário: Existem caracteres inválidos no nome da 1ª via");
                if (!(form.WaySewerModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Dutoviário: A quantidade de documentos originários da 1ª via deve ser maior que zero");

                if (string.IsNullOrEmpty(form.WaySewerModal.FileNameSecondPage))
                    throw new BusinessException("Dutoviário: O formulário 2ª via padrão deve ser informado");
                if (form.WaySewerModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Dutoviário: Existem caracteres inválidos no nome do formulário da 2ª via padrão");
                if (!(form.WaySewerModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Dutoviário: A quantidade de documentos originários da 2ª via padrão deve ser maior que zero");
            }

            // The air section activates on its standard files and counts, or on any
            // dangerous-burden file or count.
            if (!(!(!string.IsNullOrEmpty(form.PlaneRoadModal.FileNameSecondPage) || (form.PlaneRoadModal.FileNameSecondPage != null && !string.IsNullOrEmpty(form.PlaneRoadModal.FileNameSecondPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.PlaneRoadModal.FileNameFirstPage) || (form.PlaneRoadModal.FileNameFirstPage != null && !string.IsNullOrEmpty(form.PlaneRoadModal.FileNameFirstPage.Trim()))) &&
                !(form.PlaneRoadModal.DocOriginNumberItemsSecondPage > 0) &&
                !(form.PlaneRoadModal.DocOriginNumberItemsFirstPage > 0) &&
                !(!string.IsNullOrEmpty(form.PlaneRoadModal.DangerousBurden.FileNameFirstPage) || (form.PlaneRoadModal.DangerousBurden.FileNameFirstPage != null && !string.IsNullOrEmpty(form.PlaneRoadModal.DangerousBurden.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.PlaneRoadModal.DangerousBurden.FileNameSecondPage) || (form.PlaneRoadModal.DangerousBurden.FileNameSecondPage != null && !string.IsNullOrEmpty(form.PlaneRoadModal.DangerousBurden.FileNameSecondPage.Trim()))) &&
                !(form.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPage > 0) &&
                !(form.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPage > 0) &&
                form.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage <= 0) ||
                form.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage > 0)
            {
                // Both standard air copies and their document counts are mandatory once the
                // section is active, even when only dangerous-burden data triggered it.
                if (string.IsNullOrEmpty(form.PlaneRoadModal.FileNameFirstPage))
                    throw new BusinessException("Aéreo: A 1ª via deve ser informada");
                if (!(form.PlaneRoadModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Aéreo: A quantidade de documentos originários da 1ª via deve ser maior que zero");

                if (string.IsNullOrEmpty(form.PlaneRoadModal.FileNameSecondPage))
                    throw new BusinessException("Aéreo: O formulário padrão de 2ª via deve ser informado");
                if (!(form.PlaneRoadModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Aéreo: A quantidade de documentos originários padrão da 2ª via deve ser maior que zero");

                // The dangerous-burden air copies are optional, but each file that is given needs
                // positive document and dangerous-product counts for its own copy.
                if (!string.IsNullOrEmpty(form.PlaneRoadModal.DangerousBurden.FileNameFirstPage))
                {
                    if (!(form.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPage > 0))
                        throw new BusinessException("Aéreo: A quantidade de documentos originários da 1ª via carga perigosa fechada deve ser maior que zero");
                    if (!(form.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage > 0))
                        throw new BusinessException("Aéreo: A quantidade de produtos perigosos da 1ª via carga perigosa fechada deve ser maior que zero");
                }
                if (!string.IsNullOrEmpty(form.PlaneRoadModal.DangerousBurden.FileNameSecondPage))
                {
                    if (!(form.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPage > 0))
                        throw new BusinessException("Aéreo: A quantidade de documentos originários da 2ª via carga perigosa fechada deve ser maior que zero");
                    if (!(form.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage > 0))
                        throw new BusinessException("Aéreo: A quantidade de produtos perigosos da 2ª via carga perigosa fechada deve ser maior que zero");
                }
            }

            // The trigger checks only the two file names and the two supplemented-document counts.
            // The prestação counts are not part of it, so a form with only
            // PrestNumberItemsFirstPage set skips this whole block.
            if (!(string.IsNullOrEmpty(form.SupplementedModal.FileNameSecondPage) &&
                (form.SupplementedModal.DocSupplementedNumberItemsSecondPage <= 0) &&
                string.IsNullOrEmpty(form.SupplementedModal.FileNameFirstPage)) ||
                (form.SupplementedModal.DocSupplementedNumberItemsFirstPage > 0))
            {
                // Once active, both supplemented copies need a file without "&", a positive
                // supplemented-document count and a positive prestação-component count.
                if (string.IsNullOrEmpty(form.SupplementedModal.FileNameFirstPage))
                    throw new BusinessException("CTe complementado: O formulário da 1ª via deve ser informado");
                if (form.SupplementedModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("CTe complementado: Existem caracteres inválidos no nome da 1ª via");
                if (!(form.SupplementedModal.DocSupplementedNumberItemsFirstPage > 0))
                    throw new BusinessException("CTe complementado: A quantidade de documentos complementados da 1ª via deve ser maior que zero");
                if (!(form.SupplementedModal.PrestNumberItemsFirstPage > 0))
                    throw new BusinessException("CTe complementado: A quantidade de componentes do valor da prestação da 1ª via deve ser maior que zero");

                if (string.IsNullOrEmpty(form.SupplementedModal.FileNameSecondPage))
                    throw new BusinessException("CTe complementado: O formulário padrão de 2ª via deve ser informado");
                if (form.SupplementedModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("CTe complementado: Existem caracteres inválidos no nome do formulário padrão de 2ª via");
                if (!(form.SupplementedModal.DocSupplementedNumberItemsSecondPage > 0))
                    throw new BusinessException("CTe complementado: A quantidade de documentos complementados da 2ª via deve ser maior que zero");
                if (!(form.SupplementedModal.PrestNumberItemsSecondPage > 0))
                    throw new BusinessException("CTe complementado: A quantidade de componentes do valor da prestação da 2ª via deve ser maior que zero");
            }

            // The waterway section activates on either file name or either document count.
            // Container and multimodal-key counts are not part of the trigger, but once it is
            // active they are required to be positive for both copies.
            if (!(!(!string.IsNullOrEmpty(form.WayWaterModal.FileNameSecondPage) || (form.WayWaterModal.FileNameSecondPage != null && !string.IsNullOrEmpty(form.WayWaterModal.FileNameSecondPage.Trim()))) &&
                !(form.WayWaterModal.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.WayWaterModal.FileNameFirstPage) || (form.WayWaterModal.FileNameFirstPage != null && !string.IsNullOrEmpty(form.WayWaterModal.FileNameFirstPage.Trim())))) ||
                form.WayWaterModal.DocOriginNumberItemsFirstPage > 0)
            {
                if (string.IsNullOrEmpty(form.WayWaterModal.FileNameFirstPage))
                    throw new BusinessException("Aquaviário: A 1ª via deve ser informada");
                if (form.WayWaterModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("Aquaviário: Existem caracteres inválidos no nome da 1ª via");
                if (!(form.WayWaterModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Aquaviário: A quantidade de documentos originários da 1ª via deve ser maior que zero");
                if (!(form.WayWaterModal.NumDocContainersFirstPage > 0))
                    throw new BusinessException("Aquaviário: A quantidade de documentos containers da 1ª via deve ser maior que zero");
                if (!(form.WayWaterModal.NumChMultimodalInFirstPage > 0))
                    throw new BusinessException("Aquaviário: A quantidade de chaves multimodais da 1ª via deve ser maior que zero");

                if (string.IsNullOrEmpty(form.WayWaterModal.FileNameSecondPage))
                    throw new BusinessException("Aquaviário: O formulário padrão de 2ª via deve ser informado");
                if (form.WayWaterModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Aquaviário: Existem caracteres inválidos no nome do formulário padrão de 2ª via");
                if (!(form.WayWaterModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Aquaviário: A quantidade de documentos originários padrão da 2ª via deve ser maior que zero");
                if (!(form.WayWaterModal.NumDocContainersSecondPage > 0))
                    throw new BusinessException("Aquaviário: A quantidade de documentos containers da 2ª via deve ser maior que zero");
                if (!(form.WayWaterModal.NumChMultimodalInSecondPage > 0))
                    throw new BusinessException("Aquaviário: A quantidade de chaves multimodais da 2ª via deve ser maior que zero");
            }

            // The multimodal section follows the pipeline pattern: either name or either count
            // activates it, and then both copies need a file without "&" and a positive document
            // count.
            if (!(!(!string.IsNullOrEmpty(form.MultiModal.FileNameSecondPage) || (form.MultiModal.FileNameSecondPage != null && !string.IsNullOrEmpty(form.MultiModal.FileNameSecondPage.Trim()))) &&
                !(form.MultiModal.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.MultiModal.FileNameFirstPage) || (form.MultiModal.FileNameFirstPage != null && !string.IsNullOrEmpty(form.MultiModal.FileNameFirstPage.Trim())))) ||
                form.MultiModal.DocOriginNumberItemsFirstPage > 0)
            {
                if (string.IsNullOrEmpty(form.MultiModal.FileNameFirstPage))
                    throw new BusinessException("Multimodal: A 1ª via deve ser informada");
                if (form.MultiModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("Multimodal: Existem caracteres inválidos no nome da 1ª via");
                if (!(form.MultiModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Multimodal: A quantidade de documentos originários da 1ª via deve ser maior que zero");

                if (string.IsNullOrEmpty(form.MultiModal.FileNameSecondPage))
                    throw new BusinessException("Multimodal: O formulário padrão de 2ª via deve ser informado");
                if (form.MultiModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Multimodal: Existem caracteres inválidos no nome do formulário padrão de 2ª via");
                if (!(form.MultiModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Multimodal: A quantidade de documentos originários padrão da 2ª via deve ser maior que zero");
            }
        }

        /// <summary>
        /// The DAO builds the CTe formulary; no cache is read or written on lookup.
        /// </summary>
        public FormularyCTe FindCTeFormularyByCode(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                return Dao.FindCTeFormularyByCode(id);
            }
        }
       
        /// <summary>
        /// Unlike AddCTeFormulary and AddMDFeFormulary, this insert refreshes no cache, so the
        /// caches pick up the new entry only when something else updates them.
        /// </summary>
        public int AddCTeOSFormulary(FormularyCTeOS Formulary )
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                return Dao.AddCTeOSFormulary(Formulary);
            }
        }

        public List<FormularyCTeOS> GetCTeOSFormularys()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                return Dao.GetCTeOSFormularys();
            }
        }

        /// <summary>
        /// Only the entry cache is refreshed after a CTeOS update; the out cache is not called
        /// here.
        /// </summary>
        public void SetCTeOSFormulary(FormularyCTeOS Formulary)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.SetCTeOSFormulary(Formulary);
            }

            EntryCacheUpdater.UpdateCTeOSFormulary(Formulary);
        }

        /// <summary>
        /// Removal touches neither cache, unlike the CTe and MDFe removals.
        /// </summary>
        public void RemoveCTeOSFormulary(FormularyCTeOS Formulary)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.RemoveCTeOSFormulary(Formulary.Id);
            }
        }

        /// <summary>
        /// The CTeOS check covers only the settings name and the road section; no other modal is
        /// validated. Config and RoadModal must be non-null.
        /// </summary>
        public void CheckFormCTeOS(FormularyCTeOS form)
        {
            if (String.IsNullOrEmpty(form.Config.SettingsName))
            {
                throw new BusinessException("O nome da configuração deve estar preenchido");
            }
            if (form.Config.SettingsName.Contains("'") || form.Config.SettingsName.Contains("\""))
            {
                throw new BusinessException("O nome da configuração deve conter apenas letras (maiúsculas ou minúsculas), números ou espaços.");
            }
            // The listed terms reduce to four values: either road file name filled (whitespace
            // included) or either document count positive. Any one of them activates the block,
            // and a fully blank road section skips it.
            if (!(!(!string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage) || (form.RoadModal.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage) || (form.RoadModal.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal.DocOriginNumberItemsFirstPage > 0) &&
                !(form.RoadModal.DocOriginNumberItemsSecondPage > 0) &&
                !(!string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage) || (form.RoadModal.FileNameFirstPage != null && !string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage.Trim()))) &&
                !(!string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage) || (form.RoadModal.FileNameSecondPage != null && !string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage.Trim()))) &&
                !(form.RoadModal.DocOriginNumberItemsFirstPage > 0)) ||
                (form.RoadModal.DocOriginNumberItemsSecondPage > 0))
            {
                // When the section is active, both copies are mandatory. Once both names have
                // passed, both document counts must be positive: first page "r1.pdf" with a count
                // of 0 throws the first-copy message.
                if (string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage))
                    throw new BusinessException("Rodoviário: O formulário 1ª via deve ser informado");
                if (string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage))
                    throw new BusinessException("Rodoviário: O formulário 2ª via deve ser informado");

                if (!string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage) && !(form.RoadModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("Rodoviário: A quantidade de documentos originários da 1ª via deve ser maior que zero");
                if (!string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage) && !(form.RoadModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("Rodoviário: A quantidade de documentos originários da 2ª via deve ser maior que zero");
            }
        }

        /// <summary>
        /// Lookup only; the DAO builds the object and no cache is touched.
        /// </summary>
        public FormularyCTeOS FindCTeOSFormularyByCode(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                return Dao.FindCTeOSFormularyByCode(id);
            }
        }

        /// <summary>
        /// Same flow as the CTe insert: take the id from the DAO, then refresh the out and entry
        /// caches only after the connection is disposed and the insert succeeded.
        /// </summary>
        public int AddMDFeFormulary(FormularyMDFe Formulary)
        {
            int id = 0;
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                id = Dao.AddMDFeFormulary(Formulary);
            }
            OutCacheUpdater.UpdateMdfeFormulary(Formulary);
            EntryCacheUpdater.UpdateMdfeFormulary(Formulary);
            return id;
        }

        public List<FormularyMDFe> GetMDFeFormularys()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                return Dao.GetMDFeFormularys();
            }
        }

        /// <summary>
        /// Both MDFe caches are refreshed after the update, in the same order as on insert.
        /// </summary>
        public void SetMDFeFormulary(FormularyMDFe formulary)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.SetMDFeFormulary(formulary);
            }

            OutCacheUpdater.UpdateMdfeFormulary(formulary);
            EntryCacheUpdater.UpdateMdfeFormulary(formulary);
        }

        /// <summary>
        /// As with CTe removal, the deleted object is handed to both cache updaters afterwards.
        /// </summary>
        public void RemoveMDFeFormulary(FormularyMDFe Formulary)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                Dao.RemoveMDFeFormulary(Formulary.Id);
            }

            OutCacheUpdater.UpdateMdfeFormulary(Formulary);
            EntryCacheUpdater.UpdateMdfeFormulary(Formulary);
        }

        /// <summary>
        /// Unlike the CTe checks, the settings name is read directly from the form rather than from
        /// a Config object. Each modal block is entered when either of its two file names is
        /// non-empty, and once inside, both names are dereferenced by Contains, so both must be
        /// non-null strings (empty is fine).
        /// </summary>
        public void CheckFormMDFe(FormularyMDFe form)
        {
            if (String.IsNullOrEmpty(form.SettingsName))
            {
                throw new BusinessException("O nome da configuração deve estar preenchido");
            }
            if (form.SettingsName.Contains("'") || form.SettingsName.Contains("\""))
            {
                throw new BusinessException("O nome da configuração deve conter apenas letras (maiúsculas ou minúsculas), números ou espaços.");
            }
            // Road block. A whitespace-only name enters it because IsNullOrEmpty is false, but the
            // count checks below use IsNullOrWhiteSpace and skip it. So FileNameFirstPage "   "
            // passes without any counts.
            if (!string.IsNullOrEmpty(form.RoadModal.FileNameFirstPage) || !string.IsNullOrEmpty(form.RoadModal.FileNameSecondPage))
            {
                if (form.RoadModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("Existem caracteres inválidos no nome da 1ª página rodoviária");
                if (form.RoadModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Existem caracteres inválidos no nome da 2ª página rodoviária");
                if (!string.IsNullOrWhiteSpace(form.RoadModal.FileNameFirstPage) && !(form.RoadModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("A quantidade de documentos originários da 1ª página rodoviária deve ser maior que zero");
                if (!string.IsNullOrWhiteSpace(form.RoadModal.FileNameSecondPage) && !(form.RoadModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("A quantidade de documentos originários da 2ª página rodoviária deve ser maior que zero");
                // Besides originating-document counts, each given road page also needs a positive
                // cargo-insurance item count.
                if (!string.IsNullOrWhiteSpace(form.RoadModal.FileNameFirstPage) && !(form.RoadModal.DocOriginNumberItemsSegFirstPage > 0))
                    throw new BusinessException("A quantidade de itens de seguro da carga da 1ª página rodoviária deve ser maior que zero");
                if (!string.IsNullOrWhiteSpace(form.RoadModal.FileNameSecondPage) && !(form.RoadModal.DocOriginNumberItemsSegSecondPage > 0))
                    throw new BusinessException("A quantidade de itens de seguro da carga da 2ª página rodoviária deve ser maior que zero");
            }

            // Rail: each given page needs a name without "&" and a positive document count.
            // Whitespace-only names skip the count checks, as in the road block.
            if (!string.IsNullOrEmpty(form.RailRoadModal.FileNameSecondPage) || !string.IsNullOrEmpty(form.RailRoadModal.FileNameFirstPage))
            {
                if (form.RailRoadModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("Existem caracteres inválidos no nome da 1ª página ferroviária");
                if (!string.IsNullOrWhiteSpace(form.RailRoadModal.FileNameFirstPage) && !(form.RailRoadModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("A quantidade de documentos originários da 1ª página ferroviária deve ser maior que zero");
                if (form.RailRoadModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Existem caracteres inválidos no nome da 2ª página ferroviária");
                if (!string.IsNullOrWhiteSpace(form.RailRoadModal.FileNameSecondPage) && !(form.RailRoadModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("A quantidade de documentos originários da 2ª página ferroviária deve ser maior que zero");
            }

            // Air uses IsNullOrEmpty for its count checks, so here a whitespace-only page name
            // does require a positive document count, unlike in the road, rail and waterway
            // blocks.
            if (!string.IsNullOrEmpty(form.WayAirModal.FileNameSecondPage) || !string.IsNullOrEmpty(form.WayAirModal.FileNameFirstPage))
            {
                if (form.WayAirModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("Existem caracteres inválidos no nome da 1ª página aérea");
                if (!string.IsNullOrEmpty(form.WayAirModal.FileNameFirstPage) && !(form.WayAirModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("A quantidade de documentos originários da 1ª página aérea deve ser maior que zero");
                if (form.WayAirModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Existem caracteres inválidos no nome da 2ª página aérea");
                if (!string.IsNullOrEmpty(form.WayAirModal.FileNameSecondPage) && !(form.WayAirModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("A quantidade de documentos originários da 2ª página aérea deve ser maior que zero");
            }

            // Waterway applies the same rules as rail: no "&" in either name, and a positive
            // document count for each page whose name is not blank.
            if (!string.IsNullOrEmpty(form.WayWaterModal.FileNameSecondPage) || !string.IsNullOrEmpty(form.WayWaterModal.FileNameFirstPage))
            {
                if (form.WayWaterModal.FileNameFirstPage.Contains("&"))
                    throw new BusinessException("Existem caracteres inválidos no nome da 1ª página do aquaviário");
                if (!string.IsNullOrWhiteSpace(form.WayWaterModal.FileNameFirstPage) && !(form.WayWaterModal.DocOriginNumberItemsFirstPage > 0))
                    throw new BusinessException("A quantidade de documentos originários da 1ª página do aquaviário deve ser maior que zero");
                if (form.WayWaterModal.FileNameSecondPage.Contains("&"))
                    throw new BusinessException("Existem caracteres inválidos no nome da 2ª página do aquaviário");
                if (!string.IsNullOrWhiteSpace(form.WayWaterModal.FileNameSecondPage) && !(form.WayWaterModal.DocOriginNumberItemsSecondPage > 0))
                    throw new BusinessException("A quantidade de documentos originários da 2ª página do aquaviário deve ser maior que zero");
            }
        }

        /// <summary>
        /// Lookup only; the DAO builds the MDFe formulary and no cache is read.
        /// </summary>
        public FormularyMDFe FindMDFeFormularyByCode(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection myConnection = provider.CreateConnection())
            {
                IJobDAO Dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, myConnection);
                return Dao.FindMDFeFormularyByCode(id);
            }
        }
    }
}
