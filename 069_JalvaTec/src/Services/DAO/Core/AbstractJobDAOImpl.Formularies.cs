/*
 * Reads, writes and deletes formulary rows in TBFORMULARY, and CTe formulary settings kept as
 * serialized XML in TBFORMULARYSETTINGS. Every statement runs on the enclosing DAO's shared
 * dbConnection and dbTransaction. SQL is written with "{0}" placeholders that are filled with the
 * provider's parameter prefix before it runs; values go as named parameters, except in the CTe
 * lookup and removal methods, which append the id to the text. Formulary saves cast each
 * FormularyVO to FormularyDefault and send DBNull for values that are zero, negative, empty or
 * null. UpdateJobForms walks a job's formularies and their nested formularies, inserting those
 * with a negative Id and updating the rest. Removing CTe settings first checks job and cold import
 * links and throws BusinessException while any link exists.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe que trata das implementações Default das interfaces de persistencia em banco
    /// </summary>
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
    {
        /// <summary>
        /// Método para carregar as informações do Formulário no DAO
        /// </summary>
        /// <param name="id">id do formulário</param>
        /// <returns></returns>
        public FormularyVO FindFormularyById(int id)
        {
            // The column list is fixed here, and the query returns only these columns, so
            // BuildForm can read only these names from the row; a new TBFORMULARY column must be
            // added to this list as well.
            string sql = "SELECT ID, PATH, NUMBERITEMS, INITIALTAG, FINALTAG, MAPPERID, PRINTERID, PRINTERCONTINGENCYID, NDDJOBID, NORDER, PARENTID, DANFE, INSERTINCOLD, " +
                            "RAWDATA, RAWDATACONTINGENCY, WATERMARK, AUTOMATICFIELDS, TOTALPRINT, REMOVEBLANKSPACES, COLDCONNECTIONID, PJLHEADERDATA, PJLFOOTERDATA, RUNTIMECHOICED, " +
                            "NUMBERITEMSDUPLEX, CONTINGENCYPATH, NITEMSCONTING, NITEMSDUPLEXCONTING, NOTPRINT, PATHVERSO, NUMBERITEMSVERSO, CONTINGENCYPATHVERSO, NITEMSCONTINGVERSO" +
                            " FROM TBFORMULARY ";
            // The WHERE body starts empty and is filled only when a usable id is given.
            string where = string.Empty;

            // The parameter collection is created for the provider held by DatabaseContext, so
            // parameter objects match the database in use.
            JalvaTec.Core.DAL.DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);

            // An id equal to InitField.iNumberOpt means "no id": the method returns null without
            // querying. Any other value, zero and negatives included, is sent to the database.
            if (id != InitField.iNumberOpt)
            {
                where += "ID = {0}ID ";
                // The name "ID" must match the "{0}ID" placeholder once the prefix has been
                // substituted.
                parameters.Add("ID", id);
            }
            else
                return null;

            // WHERE is appended before formatting, so the "{0}" inside it also receives the
            // prefix. With a prefix of "@", for example, the tail becomes "WHERE ID = @ID ".
            sql = sql + " WHERE " + where;
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // The query runs inside the shared transaction, so it sees rows the same transaction
            // has written but not yet committed.
            DataSet dataSet = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            DataTable formularyTable = dataSet.Tables[0];

            // Zero rows give null. If more than one row matched, only the first would be mapped.
            if (formularyTable.Rows.Count > 0)
            {
                // BuildForm turns the single DataRow into the FormularyVO returned to the caller.
                FormularyVO objF = BuildForm(formularyTable.Rows[0]);
                return objF;
            }
            return null;
        }

        /// <summary>
        /// Saves every formulary of a job, plus one level of nested formularies. A negative Id
        /// marks an object that has not yet been stored. The Id that AddFormulary returns is
        /// written back onto the object, so a second call with the same job updates the row instead
        /// of inserting it again. Each parent is saved before its children. A child that refers to
        /// the same parent object through ParentFormulary therefore already sees the parent's new
        /// Id when SetFormulary writes PARENTID. Formularies nested deeper than one level are not
        /// visited.
        /// </summary>
        private void UpdateJobForms(TorrelioJobVO job)
        {
            foreach (FormularyVO form in job.Formulary)
            {
                // The cast throws InvalidCastException if an element of job.Formulary is not a
                // FormularyDefault.
                if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)form).Id < 0)
                {
                    ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)form).Id = this.AddFormulary(form);
                }
                else
                {
                    // A zero or positive Id is taken as an existing row and updated in place
                    // through SetFormulary.
                    this.SetFormulary(form);
                }

                // Walks the children of the current formulary. They are saved after the parent and
                // follow the same rule: insert when the Id is negative, update otherwise.
                foreach (FormularyVO formStandAlone in ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)form).Formularies)
                {
                    if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)formStandAlone).Id < 0)
                    {
                        ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)formStandAlone).Id = this.AddFormulary(formStandAlone);
                    }
                    else
                    {
                        // An existing child row is rewritten in full, PARENTID included, by
                        // SetFormulary.
                        this.SetFormulary(formStandAlone);
                    }
                }
            }

        }

        /// <summary>
        /// Remove a referência ao formulário pai na tabela
        /// </summary>
        public void UpdateParentId(int id)
        {
            // Detaches every row that points at the given id by setting its PARENTID to NULL. The
            // child rows are kept, not deleted. When no row refers to the id, nothing changes.
            string sql = "UPDATE TBFORMULARY SET PARENTID = NULL WHERE PARENTID = {0}ID";

            // The same prefix fills the "{0}" slot, so the parameter named "ID" below binds to it.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            JalvaTec.Core.DAL.DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("ID", id);

            // Runs in the shared transaction; the number of affected rows is not used.
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Atualiza o formulario na tabela
        /// </summary>
        public void SetFormulary(FormularyVO objFormulary)
        {
            // Rewrites every column of one TBFORMULARY row. "{0}" takes the parameter prefix.
            // "{1}" sits after the last SET item and takes either the landscape block or an empty
            // string, so the WHERE clause stays valid in both cases.
            string sql = @"UPDATE TBFORMULARY SET
                                PATH = {0}PATH,
                                NUMBERITEMS = {0}NUMBERITEMS,
                                TOTALPRINT = {0}TOTALPRINT,
                                DANFE = {0}DANFE,
                                INSERTINCOLD = {0}INSERTINCOLD,
                                COLDCONNECTIONID = {0}COLDCONNECTIONID,
                                PARENTID = {0}PARENTID,
                                INITIALTAG = {0}INITIALTAG,
                                FINALTAG = {0}FINALTAG,
                                PJLHEADERDATA = {0}PJLHEADERDATA,
                                PJLFOOTERDATA = {0}PJLFOOTERDATA,
                                MAPPERID = {0}MAPPERID,
                                PRINTERID = {0}PRINTERID,
                                PRINTERCONTINGENCYID = {0}PRINTERCONTINGENCYID,
                                NDDJOBID = {0}NDDJOBID,
                                NORDER = {0}NORDER,
                                RAWDATA = {0}RAWDATA,
                                RAWDATACONTINGENCY = {0}RAWDATACONTINGENCY,
                                REMOVEBLANKSPACES = {0}REMOVEBLANKSPACES,
                                RUNTIMECHOICED = {0}RUNTIMECHOICED,
                                WATERMARK = {0}WATERMARK,
                                AUTOMATICFIELDS = {0}AUTOMATICFIELDS,
                                NUMBERITEMSDUPLEX = {0}NUMBERITEMSDUPLEX,
                                CONTINGENCYPATH = {0}CONTINGENCYPATH,
                                NITEMSCONTING = {0}NITEMSCONTING,
                                NITEMSDUPLEXCONTING = {0}NITEMSDUPLEXCONTING,
                                NOTPRINT = {0}NOTPRINT,
                                PATHVERSO = {0}PATHVERSO,
                                NUMBERITEMSVERSO = {0}NUMBERITEMSVERSO,
                                CONTINGENCYPATHVERSO = {0}CONTINGENCYPATHVERSO,
                                NITEMSCONTINGVERSO = {0}NITEMSCONTINGVERSO{1}
                             WHERE ID = {0}ID";

            // This block begins with a comma so it can follow the last SET item directly.
            // string.Format does not expand placeholders inside its arguments, so the block's own
            // "{0}" slots are formatted before the block is inserted into the main statement.
            string landscapeParams = @",
                            LANDSCAPEPATH = {0}LANDSCAPEPATH,
                            LANDSCAPENUMBERITEMS = {0}LANDSCAPENUMBERITEMS,
                            LANDSCAPETOTALPRINT = {0}LANDSCAPETOTALPRINT,
                            LANDSCAPECONTINGENCYPATH = {0}LANDSCAPECONTINGENCYPATH,
                            LANDSCAPENITEMSCONTING = {0}LANDSCAPENITEMSCONTING,
                            WITHOUTDELIVERYORWITHDRAWPATH = {0}WITHOUTDELIVERYORWITHDRAWPATH,
                            WITHOUTDELIVERYORWITHDRAWITENS = {0}WITHOUTDELIVERYORWITHDRAWITENS,
                            WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE = {0}WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE,
                            WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE = {0}WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE,
                            FORMULARYTYPE = {0}FORMULARYTYPE";

            // The central-environment flag decides which SQL is built, and it is checked again
            // before the landscape parameters are added. Both checks must agree. Otherwise the
            // statement would name parameters that were never added, or parameters would be added
            // that it never uses.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                sql = string.Format(sql, dbProvider.DBParameterPrefix(), string.Format(landscapeParams, dbProvider.DBParameterPrefix()));
            else
                sql = string.Format(sql, dbProvider.DBParameterPrefix(), string.Empty);

            JalvaTec.Core.DAL.DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            // PATH is passed as it is, with no empty or null mapping to DBNull.
            parameters.Add("PATH", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).Path);

            // Counts of zero or below are stored as NULL. For example, NumberItems 0 becomes NULL
            // and 5 is stored as 5. The same rule applies to TOTALPRINT and the other item counts
            // below.
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItems > 0)
                parameters.Add("NUMBERITEMS", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItems);
            else
                parameters.Add("NUMBERITEMS", System.DBNull.Value);

            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).TotalPrint > 0)
                parameters.Add("TOTALPRINT", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).TotalPrint);
            else
                parameters.Add("TOTALPRINT", System.DBNull.Value);

            // Boolean flags are stored as integers: 1 for true, 0 for false.
            parameters.Add("DANFE", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).IsDanfe ? 1 : 0);
            parameters.Add("INSERTINCOLD", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).InsertInCold ? 1 : 0);

            // The cold connection is cast to ConnectionVO to read its id; with no connection the
            // column is NULL.
            if (objFormulary.ColdConnection != null)
                parameters.Add("COLDCONNECTIONID", ((ConnectionVO)objFormulary.ColdConnection).id);
            else
                parameters.Add("COLDCONNECTIONID", System.DBNull.Value);

            // PARENTID comes from the referenced parent object's Id. A formulary with no parent is
            // written with NULL, which also clears any earlier link.
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).ParentFormulary != null)
                parameters.Add("PARENTID", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).ParentFormulary.Id);
            else
                parameters.Add("PARENTID", System.DBNull.Value);

            // Tratamento para campo INITIALTAG
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).InitialTag != string.Empty)
                parameters.Add("INITIALTAG", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).InitialTag);
            else
                parameters.Add("INITIALTAG", System.DBNull.Value);

            // Tratamento para campo FINALTAG
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).FinalTag != string.Empty)
                parameters.Add("FINALTAG", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).FinalTag);
            else
                parameters.Add("FINALTAG", System.DBNull.Value);

            // Tratamento para campo PJLHEADERDATA
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PjlHeaderData != string.Empty)
                parameters.Add("PJLHEADERDATA", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PjlHeaderData);
            else
                parameters.Add("PJLHEADERDATA", System.DBNull.Value);

            // Tratamento para campo PJLFOOTERDATA
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PjlFooterData != string.Empty)
                parameters.Add("PJLFOOTERDATA", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PjlFooterData);
            else
                parameters.Add("PJLFOOTERDATA", System.DBNull.Value);

            // The mapper's id is stored, or NULL when no mapper is set.
            if (objFormulary.Mapper != null)
                parameters.Add("MAPPERID", objFormulary.Mapper.id);
            else
                parameters.Add("MAPPERID", System.DBNull.Value);

            // The main printer's Id is stored, or NULL when no printer is set. The contingency
            // printer below follows the same rule.
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).Printer != null)
                parameters.Add("PRINTERID", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).Printer.Id);
            else
                parameters.Add("PRINTERID", System.DBNull.Value);

            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PrinterContingency != null)
                parameters.Add("PRINTERCONTINGENCYID", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PrinterContingency.Id);
            else
                parameters.Add("PRINTERCONTINGENCYID", System.DBNull.Value);

            // The id of the job this formulary belongs to goes into the NDDJOBID column, or NULL
            // when there is no job.
            if (objFormulary.TorrelioJob != null)
                parameters.Add("NDDJOBID", objFormulary.TorrelioJob.id);
            else
                parameters.Add("NDDJOBID", System.DBNull.Value);

            // NORDER is always stored, even when it is zero or negative.
            parameters.Add("NORDER", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).Norder);

            // Only an exact empty string maps to DBNull here. A null RawData is not equal to
            // string.Empty, so it is passed to parameters.Add as it is. Later fields use
            // string.IsNullOrEmpty, which turns both null and empty into NULL.
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).RawData != string.Empty)
                parameters.Add("RAWDATA", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).RawData);
            else
                parameters.Add("RAWDATA", System.DBNull.Value);

            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).RawDataContingency != string.Empty)
                parameters.Add("RAWDATACONTINGENCY", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).RawDataContingency);
            else
                parameters.Add("RAWDATACONTINGENCY", System.DBNull.Value);

            // REMOVEBLANKSPACES and RUNTIMECHOICED follow the same 1 or 0 rule as the other flags.
            parameters.Add("REMOVEBLANKSPACES", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).RemoveBlankSpaces ? 1 : 0);
            parameters.Add("RUNTIMECHOICED", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).RuntimeChoiced ? 1 : 0);
            // WATERMARK is passed with no null or empty mapping.
            parameters.Add("WATERMARK", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).WaterMark);

            // The AutomaticFields collection is turned into a single string by
            // EncodeAutomaticFields and stored in one column. A null collection becomes NULL.
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).AutomaticFields != null)
                parameters.Add("AUTOMATICFIELDS", EncodeAutomaticFields(((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).AutomaticFields));
            else
                parameters.Add("AUTOMATICFIELDS", System.DBNull.Value);

            // The item count for the first duplex page is stored only when it is positive.
            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsFirstPageDuplex > 0)
                parameters.Add("NUMBERITEMSDUPLEX", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsFirstPageDuplex);
            else
                parameters.Add("NUMBERITEMSDUPLEX", System.DBNull.Value);

            // A contingency path that is null or empty is stored as NULL.
            if (!string.IsNullOrEmpty(((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathContingency))
                parameters.Add("CONTINGENCYPATH", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathContingency);
            else
                parameters.Add("CONTINGENCYPATH", System.DBNull.Value);

            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsContingency > 0)
                parameters.Add("NITEMSCONTING", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsContingency);
            else
                parameters.Add("NITEMSCONTING", System.DBNull.Value);

            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsFirstPageDuplexContingency > 0)
                parameters.Add("NITEMSDUPLEXCONTING", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsFirstPageDuplexContingency);
            else
                parameters.Add("NITEMSDUPLEXCONTING", System.DBNull.Value);

            // NOTPRINT is stored as 1 or 0 like the other flags.
            parameters.Add("NOTPRINT", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NotPrint ? 1 : 0);

            // The verso path and counts follow the same rules: an empty path and a count of zero
            // or below both become NULL.
            if (!string.IsNullOrEmpty(((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathVerso))
                parameters.Add("PATHVERSO", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathVerso);
            else
                parameters.Add("PATHVERSO", System.DBNull.Value);

            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsVerso > 0)
                parameters.Add("NUMBERITEMSVERSO", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsVerso);
            else
                parameters.Add("NUMBERITEMSVERSO", System.DBNull.Value);

            if (!string.IsNullOrEmpty(((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathContingencyVerso))
                parameters.Add("CONTINGENCYPATHVERSO", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathContingencyVerso);
            else
                parameters.Add("CONTINGENCYPATHVERSO", System.DBNull.Value);

            if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsContingencyVerso > 0)
                parameters.Add("NITEMSCONTINGVERSO", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsContingencyVerso);
            else
                parameters.Add("NITEMSCONTINGVERSO", System.DBNull.Value);

            // These parameters fill the landscape block that the SQL received only under the same
            // flag, so the two sets stay matched.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (!string.IsNullOrEmpty(((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathLandscape))
                    parameters.Add("LANDSCAPEPATH", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathLandscape);
                else
                    parameters.Add("LANDSCAPEPATH", System.DBNull.Value);

                // FORMULARYTYPE accepts zero as a real value, unlike the counts. For example, 0 is
                // stored as 0 and -1 is stored as NULL.
                if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).FormularyType >= 0)
                    parameters.Add("FORMULARYTYPE", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).FormularyType);
                else
                    parameters.Add("FORMULARYTYPE", System.DBNull.Value);

                // The landscape counts use the same rule as the other counts: stored when
                // positive, otherwise NULL.
                if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsLandscape > 0)
                    parameters.Add("LANDSCAPENUMBERITEMS", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsLandscape);
                else
                    parameters.Add("LANDSCAPENUMBERITEMS", System.DBNull.Value);

                if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).TotalPrintLandscape > 0)
                    parameters.Add("LANDSCAPETOTALPRINT", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).TotalPrintLandscape);
                else
                    parameters.Add("LANDSCAPETOTALPRINT", System.DBNull.Value);

                if (!string.IsNullOrEmpty(((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathContingencyLandscape))
                    parameters.Add("LANDSCAPECONTINGENCYPATH", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathContingencyLandscape);
                else
                    parameters.Add("LANDSCAPECONTINGENCYPATH", System.DBNull.Value);

                if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsContingencyLandscape > 0)
                    parameters.Add("LANDSCAPENITEMSCONTING", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsContingencyLandscape);
                else
                    parameters.Add("LANDSCAPENITEMSCONTING", System.DBNull.Value);

                // The without-delivery-or-withdraw paths and counts, for both orientations, use
                // the same null, empty and zero rules.
                if (!string.IsNullOrEmpty(((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathWithoutDeliveryOrWithdraw))
                    parameters.Add("WITHOUTDELIVERYORWITHDRAWPATH", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathWithoutDeliveryOrWithdraw);
                else
                    parameters.Add("WITHOUTDELIVERYORWITHDRAWPATH", System.DBNull.Value);

                if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsWithoutDeliveryOrWithdraw > 0)
                    parameters.Add("WITHOUTDELIVERYORWITHDRAWITENS", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsWithoutDeliveryOrWithdraw);
                else
                    parameters.Add("WITHOUTDELIVERYORWITHDRAWITENS", System.DBNull.Value);

                if (!string.IsNullOrEmpty(((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathWithoutDeliveryOrWithdrawLandscape))
                    parameters.Add("WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).PathWithoutDeliveryOrWithdrawLandscape);
                else
                    parameters.Add("WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE", System.DBNull.Value);

                if (((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsWithoutDeliveryOrWithdrawLandscape > 0)
                    parameters.Add("WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).NumberItemsWithoutDeliveryOrWithdrawLandscape);
                else
                    parameters.Add("WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE", System.DBNull.Value);
            }

            // Id is the key in the WHERE clause. If no row has this Id, the UPDATE changes
            // nothing, and the ignored result means no error is raised here.
            parameters.Add("ID", ((eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)objFormulary).Id);

            // The statement runs in the shared transaction, so the change only becomes permanent
            // if the caller commits.
            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Remove o formulario na tabela
        /// </summary>
        public void RemoveFormulary(int id)
        {
            // Deletes only the row with this id. Rows whose PARENTID points at it are left as they
            // are; UpdateParentId is the method that clears those links.
            JalvaTec.Core.DAL.DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            // The prefix is substituted straight into the DELETE text, and the value goes in as
            // the "ID" parameter.
            string sql = string.Format("DELETE FROM TBFORMULARY WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            parameters.Add("ID", id);

            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Serializes the CTe settings object to an XML string through CoreUtil. AddCTeFormulary
        /// and SetCTeFormulary store that string in the settingsxml column.
        /// </summary>
        protected string EncodeFormularyCTeFields(FormularyCTe configCTeFormulary)
        {
            return CoreUtil.SerializeWithoutXmlReader(configCTeFormulary);
        }

        /// <summary>
        /// Recupera um configCTeFormulary a partir de um XML
        /// </summary>
        /// <param name="xml">xml a ser processado</param>
        /// <returns></returns>
        private FormularyCTe DecodeConfigCTeFormulary(string xml, int id)
        {
            // The XML is turned back into a FormularyCTe. Id is then overwritten with the id
            // column of the row, so the table key takes precedence over any Id stored in the XML.
            FormularyCTe configCTeFormulary = (FormularyCTe)CoreUtil.Deserialize(xml, typeof(FormularyCTe));
            configCTeFormulary.Id = id;
            return configCTeFormulary;
        }

        /// <summary>
        /// Inserts a settings row of CTe kind and returns its new key. The identity is read on the
        /// same connection and transaction straight after the insert.
        /// </summary>
        public virtual int AddCTeFormulary(FormularyCTe Formulary)
        {
            string sql = string.Format("INSERT INTO TBFORMULARYSETTINGS (settingsxml, kind) VALUES ({0}SETTINGSXML, {0}KIND)", dbProvider.DBParameterPrefix());

            JalvaTec.Core.DAL.DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("SETTINGSXML", EncodeFormularyCTeFields(Formulary));
            // KIND is the value of FormularyKindEnum.CTe.GetHashCode(). GetCTeFormularys filters
            // with the same expression, so the two must stay the same for inserted rows to be
            // found again.
            parameters.Add("KIND", FormularyKindEnum.CTe.GetHashCode());

            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);

            return (int)dbProvider.GetIdentity("TBFORMULARYSETTINGS", dbConnection, dbTransaction);
        }

        /// <summary>
        /// Returns every settings row of CTe kind, each decoded into a FormularyCTe. When there are
        /// no such rows, the list is empty.
        /// </summary>
        public List<FormularyCTe> GetCTeFormularys()
        {
            string sql = string.Format("SELECT * FROM TBFORMULARYSETTINGS WHERE KIND = {0}KIND", dbProvider.DBParameterPrefix());

            JalvaTec.Core.DAL.DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("KIND", FormularyKindEnum.CTe.GetHashCode());

            List<FormularyCTe> configs = new List<FormularyCTe>();
            DataSet dataSet = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                // Each row gives its XML from settingsxml and its key from id. The key becomes the
                // Id of the decoded object.
                configs.Add(DecodeConfigCTeFormulary(dataRow["settingsxml"].ToString(), Convert.ToInt32(dataRow["id"])));
            }

            return configs;
        }

        /// <summary>
        /// Replaces only the XML of the row whose ID matches Formulary.Id. KIND is left unchanged.
        /// If no row matches, nothing is updated.
        /// </summary>
        public virtual void SetCTeFormulary(FormularyCTe Formulary)
        {
            string sql = string.Format("UPDATE TBFORMULARYSETTINGS SET settingsxml = {0}SETTINGSXML WHERE ID = {0}ID", dbProvider.DBParameterPrefix());

            JalvaTec.Core.DAL.DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("SETTINGSXML", EncodeFormularyCTeFields(Formulary));
            parameters.Add("ID", Formulary.Id);

            JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Deletes a CTe settings row only when three checks all pass. No job may reference it
        /// through FORMULARYSETTINGSID. No CTe job's XML may name it as contingencyFormularyId. No
        /// cold import output may reference it. Each failed check throws BusinessException, and
        /// nothing is deleted in that case.
        /// </summary>
        public void RemoveCTeFormulary(int id)
        {
            // The id is appended to the SQL as integer text, with no parameter object.
            string sql = "SELECT COUNT(*) FROM TBNDDJOB WHERE FORMULARYSETTINGSID = " + id;
            object count = JalvaTec.Core.DAL.DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            // The scalar is compared as text with "0". Any other count goes to the final else
            // branch and throws.
            if (count.ToString() == "0")
            {
                // isValidRemove becomes true when some CTe job's XML names this id as its
                // contingency formulary. A true value blocks the deletion further down.
                bool isValidRemove = false;
                // CTe jobs are selected by the hash code of TorrelioJobType.CTe, formatted
                // straight into the SQL.
                string cteJobsSql = string.Format("SELECT CTEFORMULARYXML FROM TBNDDJOB WHERE KIND = {0}", TorrelioJobType.CTe.GetHashCode());
                DataSet cteJobs = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cteJobsSql);

                foreach (DataRow cteJobRow in cteJobs.Tables[0].Rows)
                {
                    // Each job's CTEFORMULARYXML is parsed. XDocument.Parse throws on empty or
                    // malformed text, and int.Parse below throws on a value that is not numeric.
                    // Either error ends the removal before anything is deleted.
                    XDocument xml = XDocument.Parse(cteJobRow["CTEFORMULARYXML"].ToString());
                    // An empty result means the job names no contingency formulary, and the job is
                    // skipped.
                    string contingencyFormularyId = xml.FindElement("contingencyFormularyId").ValueOrDefault();

                    if (!string.IsNullOrEmpty(contingencyFormularyId) && int.Parse(contingencyFormularyId) == id)
                    {
                        isValidRemove = true;
                        // The first matching job is enough to block removal, so the scan stops
                        // there.
                        break;
                    }
                }

                // Only the first row returned by this query is deserialized.
                string coldImportSql = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 12";
                DataTable customImprTable = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, coldImportSql).Tables[0];

                // When no row exists, a newly constructed ConfigColdImportXmlVO is used, and its
                // own OutputColdImportConfigXmlList is what the loop walks.
                ConfigColdImportXmlVO configColdImportXmlVO = new ConfigColdImportXmlVO();
                if (customImprTable.Rows.Count > 0)
                    configColdImportXmlVO = CoreUtil.Deserialize<ConfigColdImportXmlVO>(customImprTable.Rows[0]["parametersxml"].ToString());

                bool coldImportExists = false;
                // The loop does not stop at the first match, but any match leaves coldImportExists
                // true, so the outcome is the same.
                foreach (OutputColdImportConfigXmlVO outputColdImport in configColdImportXmlVO.OutputColdImportConfigXmlList)
                {
                    if (outputColdImport.CteFormularyId == id)
                        coldImportExists = true;
                }

                // The row is deleted only when neither the contingency link nor the cold import
                // link was found.
                if (!isValidRemove && !coldImportExists)
                {
                    sql = "DELETE FROM TBFORMULARYSETTINGS WHERE ID = " + id;
                    JalvaTec.Core.DAL.DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
                }
                else
                {
                    // The job message is the default. When a cold import link exists, its message
                    // replaces it, even if a job link was found too.
                    string msg = "O formulário não pode ser excluído pois está vinculado a um Job CT-e";

                    if (coldImportExists)
                        msg = "O formulário não pode ser excluído pois está vinculado no Cold Import";

                    throw new BusinessException(msg);
                }
            }
            else
                throw new BusinessException("O formulário não pode ser excluído pois está vinculado a um Job CT-e");
        }

        /// <summary>
        /// Loads one settings row by key and decodes it as a FormularyCTe. KIND is not filtered, so
        /// a row of any kind with this id is decoded. Rows[0] throws IndexOutOfRangeException when
        /// no row has the id.
        /// </summary>
        public FormularyCTe FindCTeFormularyByCode(int id)
        {
            string sql = "SELECT * FROM TBFORMULARYSETTINGS WHERE ID = " + id;
            DataRow formindSettingsRow = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql).Tables[0].Rows[0];

            return DecodeConfigCTeFormulary(formindSettingsRow["settingsxml"].ToString(), Convert.ToInt32(formindSettingsRow["id"]));
        }

        /// <summary>
        /// Serializes CTeOS settings with the same CoreUtil call used for CTe settings.
        /// </summary>
        protected string EncodeFormularyCTeOSFields(FormularyCTeOS configCTeFormulary)
        {
            return CoreUtil.SerializeWithoutXmlReader(configCTeFormulary);
        }
    }
}
