/*
 * Stores formulary rows for a job in TBFORMULARY and loads them back as FormularyVO objects. All
 * queries run on the instance's dbConnection and dbTransaction and take their parameter prefix
 * from dbProvider. AddFormulary writes missing, zero or sentinel values as NULL and returns the
 * new identity. The GetFormulary overloads add a WHERE clause only for filters that differ from
 * the InitField sentinels. FindJobForms loads every row of a job through BuildForm, which runs
 * further lookups for mapper, form, printers and cold connection, and then links each child to its
 * parent in memory.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.IO;
using System.Collections.Generic;
using IBM.Data.Informix;
using IBM.Data.DB2;

using JalvaTec.Core.DAL;
using JalvaTec.Services.Provider;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Framework;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System.Security.Policy;
using System.Data.OleDb;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, JalvaTec.Core.DAO.IDatabaseDAO
    {
        public virtual int AddFormulary(FormularyVO objFormulary)
        {
            // The encoded text goes into the AUTOMATICFIELDS column, and BuildForm reverses it
            // with DecodeAutomaticFields when the row is read back.
            string dadosCamposAutomaticos = EncodeAutomaticFields(objFormulary.AutomaticFields);
            // Each {0} is a slot for the provider's parameter prefix. Every {0}NAME must have a
            // matching parameters.Add("NAME", ...) below, and the VALUES list must stay in the
            // same order as the column list. The landscape and FORMULARYTYPE columns that
            // GetFormulary reads are not written here.
            string strSql = "INSERT INTO TBFORMULARY (PATH, NUMBERITEMS, INITIALTAG, FINALTAG, MAPPERID, PRINTERID, PRINTERCONTINGENCYID, NDDJOBID, NORDER,\r\n                            PARENTID, DANFE, INSERTINCOLD, RAWDATA, RAWDATACONTINGENCY, WATERMARK, AUTOMATICFIELDS, TOTALPRINT, REMOVEBLANKSPACES,\r\n                            COLDCONNECTIONID, PJLHEADERDATA, PJLFOOTERDATA, RUNTIMECHOICED, NUMBERITEMSDUPLEX, CONTINGENCYPATH, NITEMSCONTING, NITEMSDUPLEXCONTING, \r\n                            NOTPRINT, PATHVERSO, NUMBERITEMSVERSO, CONTINGENCYPATHVERSO, NITEMSCONTINGVERSO)\r\n                         VALUES ({0}PATH, {0}NUMBERITEMS, {0}INITIALTAG, {0}FINALTAG, {0}MAPPERID, {0}PRINTERID, {0}PRINTERCONTINGENCYID, {0}NDDJOBID, {0}NORDER, {0}PARENTID, \r\n                            {0}DANFE, {0}INSERTINCOLD, {0}RAWDATA, {0}RAWDATACONTINGENCY, {0}WATERMARK, {0}AUTOMATICFIELDS, {0}TOTALPRINT, {0}REMOVEBLANKSPACES, {0}COLDCONNECTIONID, \r\n                            {0}PJLHEADERDATA, {0}PJLFOOTERDATA, {0}RUNTIMECHOICED, {0}NUMBERITEMSDUPLEX, {0}CONTINGENCYPATH, {0}NITEMSCONTING, {0}NITEMSDUPLEXCONTING, \r\n                            {0}NOTPRINT, {0}PATHVERSO, {0}NUMBERITEMSVERSO, {0}CONTINGENCYPATHVERSO, {0}NITEMSCONTINGVERSO)";

            // Formatting happens before any other text is added, so every brace in the statement
            // is one of these prefix slots. For example, a prefix of ":" turns {0}PATH into :PATH.
            strSql = string.Format(strSql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PATH", objFormulary.Path);

            // Counts of zero or less are stored as NULL. On reading, BuildForm skips NULL counts,
            // so the property keeps its default, and a stored 0 cannot be told apart from an unset
            // count. The same rule holds for the other count columns below.
            if (objFormulary.NumberItems > 0)
                parameters.Add("NUMBERITEMS", objFormulary.NumberItems);
            else
                parameters.Add("NUMBERITEMS", DBNull.Value);

            parameters.Add("INITIALTAG", objFormulary.InitialTag);
            parameters.Add("FINALTAG", objFormulary.FinalTag);

            // Optional references are saved as their id, or as a NULL foreign key when the object
            // is absent. BuildForm only looks up the related row when the column is not NULL.
            if (objFormulary.Mapper != null)
                parameters.Add("MAPPERID", objFormulary.Mapper.id);
            else
                parameters.Add("MAPPERID", DBNull.Value);

            if (objFormulary.Printer != null)
                parameters.Add("PRINTERID", objFormulary.Printer.Id);
            else
                parameters.Add("PRINTERID", DBNull.Value);

            if (objFormulary.PrinterContingency != null)
                parameters.Add("PRINTERCONTINGENCYID", objFormulary.PrinterContingency.Id);
            else
                parameters.Add("PRINTERCONTINGENCYID", DBNull.Value);

            // TorrelioJob must be set. Its id is read without a null check.
            parameters.Add("NDDJOBID", objFormulary.TorrelioJob.id);
            // NORDER is the sort key that GetFormulary orders by, so it sets the sibling order
            // seen by FindJobForms.
            parameters.Add("NORDER", objFormulary.Norder);

            if (objFormulary.ParentFormulary != null)
                parameters.Add("PARENTID", objFormulary.ParentFormulary.Id);
            else
                parameters.Add("PARENTID", DBNull.Value);

            // Flags are stored as 1 or 0, and BuildForm turns them back with Convert.ToBoolean.
            parameters.Add("DANFE", objFormulary.IsDanfe ? 1 : 0);
            parameters.Add("INSERTINCOLD", objFormulary.InsertInCold ? 1 : 0);

            // The InitField.iTextOpt sentinel is stored as NULL. When the row is read,
            // Convert.ToString turns the NULL into an empty string, not back into the sentinel.
            if (objFormulary.RawData != InitField.iTextOpt)
                parameters.Add("RAWDATA", objFormulary.RawData);
            else
                parameters.Add("RAWDATA", DBNull.Value);

            if (objFormulary.RawDataContingency != InitField.iTextOpt)
                parameters.Add("RAWDATACONTINGENCY", objFormulary.RawDataContingency);
            else
                parameters.Add("RAWDATACONTINGENCY", DBNull.Value);

            parameters.Add("WATERMARK", objFormulary.WaterMark);
            parameters.Add("AUTOMATICFIELDS", dadosCamposAutomaticos);

            if (objFormulary.TotalPrint > 0)
                parameters.Add("TOTALPRINT", objFormulary.TotalPrint);
            else
                parameters.Add("TOTALPRINT", DBNull.Value);

            parameters.Add("REMOVEBLANKSPACES", objFormulary.RemoveBlankSpaces ? 1 : 0);

            if (objFormulary.ColdConnection != null)
                parameters.Add("COLDCONNECTIONID", objFormulary.ColdConnection.id);
            else
                parameters.Add("COLDCONNECTIONID", DBNull.Value);

            parameters.Add("PJLHEADERDATA", objFormulary.PjlHeaderData);
            parameters.Add("PJLFOOTERDATA", objFormulary.PjlFooterData);
            parameters.Add("RUNTIMECHOICED", objFormulary.RuntimeChoiced ? 1 : 0);

            if (objFormulary.NumberItemsFirstPageDuplex > 0)
                parameters.Add("NUMBERITEMSDUPLEX", objFormulary.NumberItemsFirstPageDuplex);
            else
                parameters.Add("NUMBERITEMSDUPLEX", DBNull.Value);

            // Null and empty paths are both stored as NULL. BuildForm reads NULL back as an empty
            // string, so a round trip turns null into "".
            if (!string.IsNullOrEmpty(objFormulary.PathContingency))
                parameters.Add("CONTINGENCYPATH", objFormulary.PathContingency);
            else
                parameters.Add("CONTINGENCYPATH", DBNull.Value);

            if (objFormulary.NumberItemsContingency > 0)
                parameters.Add("NITEMSCONTING", objFormulary.NumberItemsContingency);
            else
                parameters.Add("NITEMSCONTING", DBNull.Value);

            if (objFormulary.NumberItemsFirstPageDuplexContingency > 0)
                parameters.Add("NITEMSDUPLEXCONTING", objFormulary.NumberItemsFirstPageDuplexContingency);
            else
                parameters.Add("NITEMSDUPLEXCONTING", DBNull.Value);

            parameters.Add("NOTPRINT", objFormulary.NotPrint ? 1 : 0);

            if (!string.IsNullOrEmpty(objFormulary.PathVerso))
                parameters.Add("PATHVERSO", objFormulary.PathVerso);
            else
                parameters.Add("PATHVERSO", DBNull.Value);

            if (objFormulary.NumberItemsVerso > 0)
                parameters.Add("NUMBERITEMSVERSO", objFormulary.NumberItemsVerso);
            else
                parameters.Add("NUMBERITEMSVERSO", DBNull.Value);

            if (!string.IsNullOrEmpty(objFormulary.PathContingencyVerso))
                parameters.Add("CONTINGENCYPATHVERSO", objFormulary.PathContingencyVerso);
            else
                parameters.Add("CONTINGENCYPATHVERSO", DBNull.Value);

            if (objFormulary.NumberItemsContingencyVerso > 0)
                parameters.Add("NITEMSCONTINGVERSO", objFormulary.NumberItemsContingencyVerso);
            else
                parameters.Add("NITEMSCONTINGVERSO", DBNull.Value);


            // The insert runs inside the current dbTransaction, so it is committed or rolled back
            // together with the caller's other work on this connection.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSql, parameters, false);

            // The generated id is read straight after the insert on the same connection and
            // transaction. Any other insert into TBFORMULARY placed between the two calls could
            // change the value returned.
            int jobFormId = (int)dbProvider.GetIdentity("TBFORMULARY", dbConnection, dbTransaction);
            return jobFormId;
        }

        /// <summary>
        /// Returns the ID of the first TBFORMULARY row that matches every set field of
        /// objFormulary, or -1 when nothing matches. Text fields equal to InitField.iTextOpt and a
        /// job id equal to InitField.iNumberOpt are left out of the filter.
        /// </summary>
        public int GetFormularyID(FormularyVO objFormulary, bool ParentOnly)
        {
            string strWhere = string.Empty;
            string strSql = "SELECT ID FROM TBFORMULARY ";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Each clause begins with "AND ", and the Substring(4) call further down drops the
            // first one. For example, with Path set and ParentOnly true the result is "WHERE PATH
            // = {0}PATH AND (PARENTID IS NULL OR PARENTID = -1) ".
            if (objFormulary.Path != InitField.iTextOpt)
            {
                strWhere = strWhere + "AND PATH = {0}PATH ";
                parameters.Add("PATH", objFormulary.Path);
            }
            if (objFormulary.InitialTag != InitField.iTextOpt)
            {
                strWhere = strWhere + "AND INITIALTAG = {0}INITIALTAG ";
                parameters.Add("INITIALTAG", objFormulary.InitialTag);
            }
            if (objFormulary.FinalTag != InitField.iTextOpt)
            {
                strWhere = strWhere + "AND FINALTAG = {0}FINALTAG ";
                parameters.Add("FINALTAG", objFormulary.FinalTag);
            }
            // TorrelioJob must be set, because its id is read without a null check. Unlike the
            // other filters, this value is written into the SQL text as an integer literal.
            if (objFormulary.TorrelioJob.id != InitField.iNumberOpt)
            {
                strWhere = strWhere + "AND NDDJOBID = " + objFormulary.TorrelioJob.id + " ";
            }
            if (ParentOnly)
            {
                // A top-level formulary is one whose PARENTID is NULL or -1.
                strWhere += "AND (PARENTID IS NULL OR PARENTID = -1) ";
            }
            // When no filter applies, no WHERE clause is added, and the method returns the first
            // ID the database gives from the whole table.
            strSql += strWhere.Length > 0 ? " WHERE " + strWhere.Substring(4) : string.Empty;
            // This is the only Format call here, made after all clauses are added, so it fills
            // every {0} prefix slot at once.
            strSql = string.Format(strSql, dbProvider.DBParameterPrefix());

            DataSet dss = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);
            // With no ORDER BY, if several rows match, the row returned is whichever the database
            // lists first.
            object retorno = dss.Tables[0].Rows.Count > 0 ? dss.Tables[0].Rows[0][0] : null;

            if (retorno == null)
            {
                return -1;
            }

            return Convert.ToInt32(retorno);
        }

        /// <summary>
        /// Return a DataSet with the job's top-level formularies, or with the children of the given formulary.
        /// </summary>
        /// <returns>DataSet of Formularies</returns>
        public DataSet GetFormulary(int jobId, FormularyVO Formulary)
        {
            // Formulary must be a FormularyDefault instance, or the cast throws
            // InvalidCastException. Given one, the method returns that formulary's children in
            // this job. Given null, it returns the job's top-level formularies.
            if (Formulary != null)
            {
                return this.GetFormulary(InitField.iNumberOpt, jobId, ((FormularyDefault)Formulary).Id, false);
            }
            return this.GetFormulary(InitField.iNumberOpt, jobId, InitField.iNumberOpt, true);
        }

        /// <summary>
        /// InitField.iNumberOpt in id, TorrelioJobId or parentId means "no filter on this column".
        /// Rows from providers other than SQL Server do not carry the landscape and FORMULARYTYPE
        /// columns.
        /// </summary>
        public DataSet GetFormulary(int id, int TorrelioJobId, int parentId, bool ParentOnly)
        {
            // The {0} here is a slot for the extra column list, not a parameter prefix. It is
            // filled first, and the WHERE clauses with their own {0} prefix slots are only added
            // after that.
            string strSql = @"SELECT ID, NUMBERITEMS, PATH, INITIALTAG, FINALTAG, MAPPERID, PRINTERID, PRINTERCONTINGENCYID, NDDJOBID, NORDER, PARENTID, DANFE, INSERTINCOLD, 
                            RAWDATA, RAWDATACONTINGENCY, WATERMARK, AUTOMATICFIELDS, TOTALPRINT, REMOVEBLANKSPACES, COLDCONNECTIONID, PJLHEADERDATA, PJLFOOTERDATA, RUNTIMECHOICED, 
                            NUMBERITEMSDUPLEX, CONTINGENCYPATH, NITEMSCONTING, NITEMSDUPLEXCONTING, NOTPRINT, PATHVERSO, NUMBERITEMSVERSO, CONTINGENCYPATHVERSO, NITEMSCONTINGVERSO{0}
                            FROM TBFORMULARY";

            // The extra column names contain no braces, so the second Format call further down
            // leaves them as they are.
            string caseSensitiveVariables = ", LANDSCAPEPATH, LANDSCAPENUMBERITEMS, LANDSCAPETOTALPRINT, LANDSCAPECONTINGENCYPATH, LANDSCAPENITEMSCONTING, FORMULARYTYPE";
            caseSensitiveVariables += ", WITHOUTDELIVERYORWITHDRAWPATH, WITHOUTDELIVERYORWITHDRAWITENS, WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE, WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE";

            // Only the two SQL Server provider types receive the extra columns. With any other
            // provider the slot is filled with an empty string.
            if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider || DatabaseContext.Instance.Provider is PlataformaConnectorSqlServerProvider)
                strSql = string.Format(strSql, caseSensitiveVariables);
            else
                strSql = string.Format(strSql, string.Empty);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string strWhere = string.Empty;

            if (id != InitField.iNumberOpt)
            {
                strWhere += "AND ID = {0}ID ";
                parameters.Add("ID", id);
            }

            if (TorrelioJobId != InitField.iNumberOpt)
            {
                strWhere += "AND NDDJOBID = {0}NDDJOBID ";
                parameters.Add("NDDJOBID", TorrelioJobId);
            }

            // ParentOnly takes priority over parentId. When it is true, the parentId argument is
            // ignored.
            if (ParentOnly)
            {
                strWhere += "AND (PARENTID IS NULL OR PARENTID = -1) ";
            }
            else
            {
                if (parentId != InitField.iNumberOpt)
                {
                    strWhere += "AND PARENTID = {0}PARENTID ";
                    parameters.Add("PARENTID", parentId);
                }
            }

            // The same "AND " trimming as in GetFormularyID applies here. For example, with only
            // TorrelioJobId set the WHERE clause becomes "WHERE NDDJOBID = {0}NDDJOBID ".
            strSql += strWhere.Length > 0 ? " WHERE " + strWhere.Substring(4) : string.Empty;
            strSql += " order by NORDER ASC";
            // This second Format call fills the prefix slots in the WHERE clauses. It is safe
            // because the first call already used up the column slot.
            strSql = string.Format(strSql, dbProvider.DBParameterPrefix());

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);
        }

        public List<FormularyVO> FindJobForms(int jobId)
        {
            // Loads both parents and children of the job, ordered by NORDER, with no filter on
            // parent.
            DataSet dss = GetFormulary(InitField.iNumberOpt, jobId, InitField.iNumberOpt, false);
            List<FormularyVO> _formularies = new List<FormularyVO>();

            foreach (DataRow row in dss.Tables[0].Rows)
            {
                FormularyVO form = BuildForm(row);
                _formularies.Add(form);
            }

            // Each row was built with a stub parent that carries only an Id. This pass swaps the
            // stub for the loaded instance of that id and adds the child to that instance's
            // Formularies. If the parent id is not in the list, the stub remains. The nested loop
            // is quadratic in the number of formularies in the job.
            foreach (FormularyVO formular in _formularies)
            {
                if (formular.ParentFormulary != null && formular.ParentFormulary.Id > 0)
                {
                    foreach (FormularyVO formularFilho in _formularies)
                    {
                        if (formularFilho.Id.Equals(formular.ParentFormulary.Id))
                        {
                            formular.ParentFormulary = formularFilho;
                            formular.ParentFormulary.Formularies.Add(formular);
                            break;
                        }
                    }
                }
            }
            return _formularies;
        }

        /// <summary>
        /// Maps one TBFORMULARY row to a FormularyVO. Nullable count columns are applied only when
        /// present. Mapper, printers and cold connection each need one more query per row.
        /// </summary>
        private FormularyVO BuildForm(DataRow row)
        {
            FormularyVO objFormulary = new FormularyVO();
            objFormulary.Id = Convert.ToInt32(row["ID"]);
            // Convert.ToString gives an empty string for DBNull, so NULL text columns never come
            // back as null.
            objFormulary.Path = Convert.ToString(row["PATH"]);
            objFormulary.PathVerso = Convert.ToString(row["PATHVERSO"]);
            objFormulary.PathContingency = Convert.ToString(row["CONTINGENCYPATH"]);
            objFormulary.PathContingencyVerso = Convert.ToString(row["CONTINGENCYPATHVERSO"]);

            if (!row.IsNull("NUMBERITEMS"))
                objFormulary.NumberItems = Convert.ToInt32(row["NUMBERITEMS"]);

            if (!row.IsNull("NUMBERITEMSVERSO"))
                objFormulary.NumberItemsVerso = Convert.ToInt32(row["NUMBERITEMSVERSO"]);

            if (!row.IsNull("NUMBERITEMSDUPLEX"))
                objFormulary.NumberItemsFirstPageDuplex = Convert.ToInt32(row["NUMBERITEMSDUPLEX"]);

            if (!row.IsNull("NITEMSCONTING"))
                objFormulary.NumberItemsContingency = Convert.ToInt32(row["NITEMSCONTING"]);

            if (!row.IsNull("NITEMSCONTINGVERSO"))
                objFormulary.NumberItemsContingencyVerso = Convert.ToInt32(row["NITEMSCONTINGVERSO"]);

            if (!row.IsNull("NITEMSDUPLEXCONTING"))
                objFormulary.NumberItemsFirstPageDuplexContingency = Convert.ToInt32(row["NITEMSDUPLEXCONTING"]);
            objFormulary.InitialTag = Convert.ToString(row["INITIALTAG"]);
            objFormulary.FinalTag = Convert.ToString(row["FINALTAG"]);
            objFormulary.WaterMark = Convert.ToString(row["WATERMARK"]);
            if (!row.IsNull("TOTALPRINT"))
                objFormulary.TotalPrint = Convert.ToInt32(row["TOTALPRINT"]);
            objFormulary.PjlHeaderData = Convert.ToString(row["PJLHEADERDATA"]);
            objFormulary.PjlFooterData = Convert.ToString(row["PJLFOOTERDATA"]);

            if (!row.IsNull("REMOVEBLANKSPACES"))
                objFormulary.RemoveBlankSpaces = Convert.ToBoolean(row["REMOVEBLANKSPACES"]);

            // A mapper row leads to a second lookup for its form, found through the mapper's
            // FORMID. If no mapper row exists, Mapper stays unset.
            if (row["MAPPERID"] != DBNull.Value)
            {
                DataSet dss = GetMapper(Convert.ToInt32(row["MAPPERID"]));
                if (dss.Tables[0].Rows.Count > 0)
                {
                    MapperVO mapper = new MapperVO();
                    mapper.id = Convert.ToInt32(dss.Tables[0].Rows[0]["ID"]);
                    mapper.name = Convert.ToString(dss.Tables[0].Rows[0]["NAME"]);
                    mapper.mapperData = Convert.ToString(dss.Tables[0].Rows[0]["MAPPERDATA"]);
                    objFormulary.Mapper = mapper;

                    DataSet dsForm = GetForm(int.Parse(dss.Tables[0].Rows[0]["FORMID"].ToString()));
                    FormVO form = new FormVO();
                    form.FormData = dsForm.Tables[0].Rows[0]["FORMDATA"].ToString();
                    form.id = int.Parse(dsForm.Tables[0].Rows[0]["ID"].ToString());

                    objFormulary.Mapper.form = form;
                    objFormulary.Mapper = mapper;
                }
            }

            // Only the parent's Id is known at this point. FindJobForms replaces this stub with
            // the full object when the parent is in the same job.
            if (row["PARENTID"] != DBNull.Value)
            {
                FormularyVO parent = new FormularyVO();
                parent.Id = Convert.ToInt32(row["PARENTID"]);
                objFormulary.ParentFormulary = parent;
            }

            // The printer is kept as just its ID and NAME. If the id has no matching row, Printer
            // stays unset. The same holds for the contingency printer below.
            if (row["PRINTERID"] != DBNull.Value)
            {
                DataSet dss = GetPrinter(Convert.ToInt32(row["PRINTERID"]), InitField.iTextOpt);
                if (dss.Tables[0].Rows.Count > 0)
                {
                    objFormulary.Printer = new FormularyPrinter(Convert.ToInt32(dss.Tables[0].Rows[0]["ID"]), Convert.ToString(dss.Tables[0].Rows[0]["NAME"]));
                }
            }

            if (row["PRINTERCONTINGENCYID"] != DBNull.Value)
            {
                DataSet dss = GetPrinter(Convert.ToInt32(row["PRINTERCONTINGENCYID"]), InitField.iTextOpt);
                if (dss.Tables[0].Rows.Count > 0)
                {
                    objFormulary.PrinterContingency = new FormularyPrinter(Convert.ToInt32(dss.Tables[0].Rows[0]["ID"]), Convert.ToString(dss.Tables[0].Rows[0]["NAME"]));
                }
            }

            if (row["AUTOMATICFIELDS"] != DBNull.Value)
            {
                objFormulary.AutomaticFields = DecodeAutomaticFields(row["AUTOMATICFIELDS"].ToString());
            }

            // Only ID and NAME of the cold connection are loaded into an OutputConnectionVO.
            if (row["COLDCONNECTIONID"] != DBNull.Value)
            {
                DataSet dss = GetConnection(Convert.ToInt32(row["COLDCONNECTIONID"]));
                if (dss.Tables[0].Rows.Count > 0)
                {
                    OutputConnectionVO connColdConnection = new OutputConnectionVO();
                    connColdConnection.id = Convert.ToInt32(dss.Tables[0].Rows[0]["ID"]);
                    connColdConnection.name = Convert.ToString(dss.Tables[0].Rows[0]["NAME"]);
                    objFormulary.ColdConnection = connColdConnection;
                }
            }

            // NDDJOBID, NORDER, DANFE, INSERTINCOLD and NOTPRINT are read without null checks, so
            // these columns must hold values. AddFormulary always writes them.
            TorrelioJobVO torrelioJob = new TorrelioJobVO();
            torrelioJob.id = Convert.ToInt32(row["NDDJOBID"]);
            objFormulary.TorrelioJob = torrelioJob;
            objFormulary.Norder = Convert.ToInt32(row["NORDER"]);
            objFormulary.IsDanfe = Convert.ToBoolean(row["DANFE"]);
            objFormulary.InsertInCold = Convert.ToBoolean(row["INSERTINCOLD"]);
            objFormulary.RawData = Convert.ToString(row["RAWDATA"]);
            objFormulary.RawDataContingency = Convert.ToString(row["RAWDATACONTINGENCY"]);

            // RUNTIMECHOICED is checked for NULL, unlike the other flags, and keeps its default
            // when the column is NULL.
            if (row["RUNTIMECHOICED"] != DBNull.Value)
                objFormulary.RuntimeChoiced = Convert.ToBoolean(row["RUNTIMECHOICED"]);

            objFormulary.NotPrint = Convert.ToBoolean(row["NOTPRINT"]);

            return objFormulary;
        }

        /// <summary>
        /// Passing InitField.iNumberOpt returns every connection. BuildForm passes a real id and
        /// uses only the first row.
        /// </summary>
        private DataSet GetConnection(int id)
        {
            string strSql = "SELECT ID, NAME FROM TBCONNECTION";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            if (id != InitField.iNumberOpt)
            {
                // The leading space keeps " WHERE" apart from the table name, and the prefix slot
                // is filled by the Format call below.
                strSql += " WHERE ID = {0}ID ";
                parameters.Add("ID", id);
            }

            strSql = string.Format(strSql, dbProvider.DBParameterPrefix());

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSql, parameters);
        }
    }
}
