/*
 * Stores CTe, CTeOS and MDF-e form settings, forms, mappers and MDF-e entry jobs in Oracle tables
 * by overriding AbstractJobDAOImpl methods. Each method builds SQL text and runs it through
 * DataBaseHelper.ExecuteNonQuery on the inherited dbConnection and dbTransaction. Insert methods
 * then ask dbProvider.GetIdentity for the new row's id on that same connection and transaction, so
 * the insert must come first. CTe and CTeOS settings go through anonymous PL/SQL blocks that embed
 * the encoded text, while the other methods bind values as parameters whose placeholders take the
 * provider's prefix, with large XML columns bound as Oracle CLOBs.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.DAO.Core;
using System;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;

namespace JalvaTec.Services.DAO.Oracle
{
    /// <summary>
    /// Holds no state of its own; connection, transaction and provider come from the base class, so
    /// every statement here runs inside whatever dbTransaction currently holds.
    /// </summary>
    public class OracleJobDAOImpl : AbstractJobDAOImpl
    {
        #region ICteFormularyDAO Members

        /// <summary>
        /// Registra um novo formulario
        /// </summary>
        /// <param name="Formulary">Parâmetros do Formulário</param>
        /// <returns>ID do formulário inserido</returns>
        public override int AddCTeFormulary(FormularyCTe Formulary)
        {
            int iReturn = 0;
            StringBuilder sb = new StringBuilder();
            // The command is an anonymous PL/SQL block: the encoded settings are assigned to the
            // local varchar2(32767) variable vClobVal, and the INSERT reads the value from that
            // variable, so the whole block is sent as one text command.
            sb.Append("DECLARE ");
            sb.Append("vClobVal varchar2(32767) := ");
            // Whatever nullValidate returns is placed right after ":=", so it has to form a valid
            // PL/SQL expression; the settings text itself comes from the inherited
            // EncodeFormularyCTeFields.
            sb.Append(JalvaTec.Util.uUtil.nullValidate(EncodeFormularyCTeFields(Formulary))).Append(";");
            sb.Append("BEGIN ");
            // Kind is the integer value of FormularyKindEnum.CTe, which tells CTe rows apart from
            // CTeOS rows in the shared TBFORMULARYSETTINGS table.
            sb.Append(String.Format("INSERT INTO TBFORMULARYSETTINGS (settingsxml, kind) VALUES (vClobVal, {0});", (int)FormularyKindEnum.CTe));
            sb.Append("END;");

            string sSQL = sb.ToString();
            // No parameter collection is passed because every value is already inside the command
            // text.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                           CommandType.Text, sSQL);

            // Runs after the insert on the same connection and transaction so the lookup can see
            // the new row; the returned value is cast to int.
            iReturn = (int)dbProvider.GetIdentity("TBFORMULARYSETTINGS", dbConnection, dbTransaction);

            return (iReturn);
        }

        /// <summary>
        /// Atualiza as definições do formulário.
        /// </summary>
        /// <param name="Formulary">Parâmetros do Formulário</param>
        public override void SetCTeFormulary(FormularyCTe Formulary)
        {
            StringBuilder sb = new StringBuilder();
            // Same block shape as AddCTeFormulary, but the block updates an existing row instead
            // of inserting one.
            sb.Append("DECLARE ");
            sb.Append("vClobVal varchar2(32767) := ");
            sb.Append(JalvaTec.Util.uUtil.nullValidate(EncodeFormularyCTeFields(Formulary))).Append(";");
            sb.Append("BEGIN ");
            sb.Append("UPDATE TBFORMULARYSETTINGS SET settingsxml = vClobVal");
            // The row is chosen by Formulary.Id appended as text; the affected-row count is not
            // checked, so an Id with no matching row changes nothing and raises nothing here.
            sb.Append(" WHERE ID = " + Formulary.Id.ToString()).Append(";");
            sb.Append("END;");
            string sSQL = sb.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                           CommandType.Text, sSQL);
        }
        #endregion
        #region ICteOSFormularyDAO Members

        /// <summary>
        /// Registra um novo formulario
        /// </summary>
        /// <param name="Formulary">Parâmetros do Formulário</param>
        /// <returns>ID do formulário inserido</returns>
        public override int AddCTeOSFormulary(FormularyCTeOS Formulary)
        {
            int iReturn = 0;
            StringBuilder sb = new StringBuilder();
            // Same PL/SQL block as AddCTeFormulary, with the text from EncodeFormularyCTeOSFields.
            sb.Append("DECLARE ");
            sb.Append("vClobVal varchar2(32767) := ");
            sb.Append(JalvaTec.Util.uUtil.nullValidate(EncodeFormularyCTeOSFields(Formulary))).Append(";");
            sb.Append("BEGIN ");
            // Kind is FormularyKindEnum.CTeOS, so these rows share TBFORMULARYSETTINGS with CTe
            // rows but are told apart by kind.
            sb.Append(String.Format("INSERT INTO TBFORMULARYSETTINGS (settingsxml, kind) VALUES (vClobVal, {0});", (int)FormularyKindEnum.CTeOS));
            sb.Append("END;");

            string sSQL = sb.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                           CommandType.Text, sSQL);

            // Must follow the insert on the same connection and transaction.
            iReturn = (int)dbProvider.GetIdentity("TBFORMULARYSETTINGS", dbConnection, dbTransaction);

            return (iReturn);
        }

        /// <summary>
        /// Atualiza as definições do formulário.
        /// </summary>
        /// <param name="Formulary">Parâmetros do Formulário</param>
        public override void SetCTeOSFormulary(FormularyCTeOS Formulary)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("DECLARE ");
            sb.Append("vClobVal varchar2(32767) := ");
            sb.Append(JalvaTec.Util.uUtil.nullValidate(EncodeFormularyCTeOSFields(Formulary))).Append(";");
            sb.Append("BEGIN ");
            sb.Append("UPDATE TBFORMULARYSETTINGS SET settingsxml = vClobVal");
            // As in SetCTeFormulary, the kind column is not touched and the row is found only by
            // Id.
            sb.Append(" WHERE ID = " + Formulary.Id.ToString()).Append(";");
            sb.Append("END;");
            string sSQL = sb.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                           CommandType.Text, sSQL);
        }
        #endregion
        #region IMDFeFormularyDAO Members

        /// <summary>
        /// Registra um novo formulario
        /// </summary>
        /// <param name="Formulary">Parâmetros do Formulário</param>
        /// <returns>ID do formulário inserido</returns>
        public override int AddMDFeFormulary(FormularyMDFe Formulary)
        {
            // MDF-e settings live in their own table, get their id from sequence
            // TBMDFEFORMULARYSETTINGS_SEQ and are sent as a bound parameter rather than embedded
            // text.
            string sSQL = @"INSERT INTO TBMDFEFORMULARYSETTINGS (id, settingsxml) VALUES (TBMDFEFORMULARYSETTINGS_SEQ.NextVal, {0}SETTINGSXML)";

            // {0} becomes the provider's parameter prefix; if the prefix were ":", the placeholder
            // would read ":SETTINGSXML".
            sSQL = string.Format(sSQL, dbProvider.DBParameterPrefix());

            // Built with the context's provider so Add(name, value) can create the parameter
            // itself; the form and mapper methods instead add ready-made parameters to a
            // collection built without a provider.
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            dbParameters.Add("SETTINGSXML", EncodeFormularyMDFeFields(Formulary));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                           CommandType.Text, sSQL, dbParameters, false);


            // Reads the id back after the insert on the same connection and transaction.
            return (int)dbProvider.GetIdentity("TBMDFEFORMULARYSETTINGS", dbConnection, dbTransaction);
        }

        #endregion

        #region IFormDAO Members

        /// <summary> 
        /// Adiciona um conjunto de campos de um formulario 
        /// </summary> 
        /// <param name="objForm">objeto de transporte </param> 
        /// <returns>codigo gerado</returns> 
        public override int AddForm(FormVO objForm)
        {
            // Both placeholders take the same prefix through {0}.
            string sSQL = "INSERT INTO TBFORM (NAME, FORMDATA) " +
                "VALUES({0}NAME, {0}FORMDATA)";
            sSQL = string.Format(sSQL, dbProvider.DBParameterPrefix());

            IProvider provider = DatabaseContext.Instance.Provider;

            // NAME goes through the provider's CreateParameter as a generic string.
            IDataParameter param1 = provider.CreateParameter("NAME", objForm.name,
                ParameterDirection.Input, DbType.String);

            // FORMDATA is built directly as a System.Data.OracleClient parameter typed Clob, so
            // the form data is bound as a CLOB rather than as the generic string type.
            OracleParameter param2 = new OracleParameter("FORMDATA", objForm.FormData);
            param2.OracleType = OracleType.Clob;
            param2.Direction = ParameterDirection.Input;

            // Parameters are added in the same order as the placeholders, NAME then FORMDATA.
            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add(param1);
            dbParams.Add(param2);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sSQL, dbParams, false);

            // Must run after the insert on the same connection and transaction.
            return (int)dbProvider.GetIdentity("TBFORM", dbConnection, dbTransaction);
        }

        /// <summary> 
        /// Atualiza os dados do formulario 
        /// </summary> 
        /// <param name="objForm">objeto de transporte </param> 
        public override void SetForm(FormVO objForm)
        {
            // Only NAME and FORMDATA are placeholders; the row id is appended as text before
            // Format fills {0}.
            string sSQL = "UPDATE TBFORM SET NAME = {0}NAME, FORMDATA = {0}FORMDATA " +
                "WHERE ID = " + objForm.id.ToString();
            sSQL = string.Format(sSQL, dbProvider.DBParameterPrefix());

            IProvider provider = DatabaseContext.Instance.Provider;

            IDataParameter param1 = provider.CreateParameter("NAME", objForm.name,
                ParameterDirection.Input, DbType.String);

            OracleParameter param2 = new OracleParameter("FORMDATA", objForm.FormData);
            param2.OracleType = OracleType.Clob;
            param2.Direction = ParameterDirection.Input;

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add(param1);
            dbParams.Add(param2);

            // The affected-row count is not checked, so an unknown id changes nothing and raises
            // nothing here.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sSQL, dbParams, false);

        }

        #endregion

        #region ITableDAO Members

        /// <summary> 
        /// Adiciona um novo mapper 
        /// </summary> 
        /// <param name="objMapper">objeto de transporte </param> 
        /// <returns>codigo gerado</returns> 
        public override int AddMapper(MapperVO objMapper)
        {
            // FORMID links the mapper to a TBFORM row and is bound as Int32.
            string sSQL = "INSERT INTO TBMAPPER (NAME, MAPPERDATA, FORMID) VALUES ({0}NAME, {0}MAPPERDATA, {0}FORMID)";
            sSQL = string.Format(sSQL, dbProvider.DBParameterPrefix());

            IProvider provider = DatabaseContext.Instance.Provider;

            IDataParameter param1 = provider.CreateParameter("NAME", objMapper.name,
                ParameterDirection.Input, DbType.String);

            // Mapper data is bound as a CLOB, like form data in AddForm.
            OracleParameter param2 = new OracleParameter("MAPPERDATA", objMapper.mapperData);
            param2.OracleType = OracleType.Clob;
            param2.Direction = ParameterDirection.Input;

            IDataParameter param3 = provider.CreateParameter("FORMID", objMapper.formid,
                ParameterDirection.Input, DbType.Int32);

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add(param1);//NAME
            dbParams.Add(param2);//MAPPERDATA DATA
            dbParams.Add(param3);//FORMID

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sSQL, dbParams, false);

            // Reads the new mapper id on the same connection and transaction as the insert.
            int i = (int)dbProvider.GetIdentity("TBMAPPER", dbConnection, dbTransaction);
            return (i);
        }

        /// <summary> 
        /// Atualiza um mapper 
        /// </summary> 
        /// <param name="objMapper">objeto de transporte </param> 
        public override void SetMapper(MapperVO objMapper)
        {
            // Here, unlike SetForm, the row id is also a bound parameter.
            string sSQL = "UPDATE TBMAPPER SET NAME = {0}NAME, MAPPERDATA = {0}MAPPERDATA, FORMID = {0}FORMID WHERE ID = {0}ID";
            sSQL = string.Format(sSQL, dbProvider.DBParameterPrefix());

            IProvider provider = DatabaseContext.Instance.Provider;

            IDataParameter param1 = provider.CreateParameter("NAME", objMapper.name,
                ParameterDirection.Input, DbType.String);

            OracleParameter param2 = new OracleParameter("MAPPERDATA", objMapper.mapperData);
            param2.OracleType = OracleType.Clob;
            param2.Direction = ParameterDirection.Input;

            IDataParameter param3 = provider.CreateParameter("FORMID", objMapper.formid,
                ParameterDirection.Input, DbType.Int32);

            // ID selects the row to update; an id with no match changes nothing.
            IDataParameter param4 = provider.CreateParameter("ID", objMapper.id,
                ParameterDirection.Input, DbType.Int32);

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add(param1);//NAME
            dbParams.Add(param2);//MAPPERDATA
            dbParams.Add(param3);//FORMID
            dbParams.Add(param4);//ID

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sSQL, dbParams, false);
        }

        #endregion

        #region IJobDAO 
        /// <summary>
        /// Adiciona um novo trabalho TORRELIOEntryMDFeJob
        /// </summary>
        /// <param name="job">objeto de transporte</param>
        /// <returns>codigo gerado</returns>
        public override int AddTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job)
        {
            // Both ids start from InitField.iNumberOpt, and only values greater than zero are
            // stored; anything else becomes NULL.
            long integrationId = InitField.iNumberOpt;
            int inputConnectionId = InitField.iNumberOpt;

            if (job.Integration != null)
                integrationId = job.Integration.Id;

            // Fourteen columns with one placeholder each, and each placeholder gets exactly one
            // Add below; no id column is listed, and the id is read afterwards through
            // GetIdentity.
            string sSQL = @"INSERT INTO TBNDDJOB (JOBNAME, FILEINTEGRATION, INTEGRATIONID, CERTNAME, JOBKEY, ENCODETYPEID, KIND, DYNAMICFIELDID, ENTRYXML, MDFEFORMULARYSETTINGSID, CONFIGXML, ENTRYEXECUTORID, EXPORTFILEFORMATID, INPUTCONNECTIONID) 
                           VALUES({0}JOBNAME, {0}FILEINTEGRATION, {0}INTEGRATIONID, {0}CERTNAME, {0}JOBKEY, {0}ENCODETYPEID, {0}KIND, {0}DYNAMICFIELDID, {0}ENTRYXML, {0}MDFEFORMULARYSETTINGSID, {0}CONFIGXML, {0}ENTRYEXECUTORID, {0}EXPORTFILEFORMATID, {0}INPUTCONNECTIONID)";

            sSQL = string.Format(sSQL, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            dbParameters.Add("JOBNAME", job.jobName);
            dbParameters.Add("FILEINTEGRATION", job.FileIntegration);
            // For example, a null Integration keeps the default, and an Integration with Id 0 also
            // ends up as NULL.
            if (integrationId > 0)
                dbParameters.Add("INTEGRATIONID", integrationId);
            else
                dbParameters.Add("INTEGRATIONID", DBNull.Value);
            dbParameters.Add("CERTNAME", job.CertName);
            dbParameters.Add("KIND", job.kind);
            // A missing DynamicField, or one whose ID is zero or less, is stored as NULL.
            if (job.DynamicField != null && job.DynamicField.ID > 0)
              dbParameters.Add("DYNAMICFIELDID", job.DynamicField.ID);
            else
              dbParameters.Add("DYNAMICFIELDID", DBNull.Value);
            // The entry configuration object is serialized to text by CoreUtil.Serialize before it
            // is stored.
            dbParameters.Add("ENTRYXML", CoreUtil.Serialize(job.XMLConfig, null));
            if (job.FormularyMDFe != null && job.FormularyMDFe.Id > 0)
                dbParameters.Add("MDFEFORMULARYSETTINGSID", job.FormularyMDFe.Id);
            else
                dbParameters.Add("MDFEFORMULARYSETTINGSID", DBNull.Value);
            // The job's configuration XML comes from the inherited EncodeJobConfigXml.
            dbParameters.Add("CONFIGXML", EncodeJobConfigXml(job));
            // A missing executor, or one whose id is zero or less, is stored as NULL.
            if (job.EntryExecutor != null && job.EntryExecutor.id > 0)
                dbParameters.Add("ENTRYEXECUTORID", job.EntryExecutor.id);
            else
                dbParameters.Add("ENTRYEXECUTORID", DBNull.Value);
            // Only a null ExportFileFormat gives NULL; otherwise its Id is stored as it is, with
            // no greater-than-zero test.
            dbParameters.Add("EXPORTFILEFORMATID", job.ExportFileFormat == null ? DBNull.Value : (object)job.ExportFileFormat.Id);
            // A null JobKey is stored as NULL.
            if (job.JobKey != null)
              dbParameters.Add("JOBKEY", job.JobKey);
            else
              dbParameters.Add("JOBKEY", DBNull.Value);
            // EncodeType is stored as its integer value.
            dbParameters.Add("ENCODETYPEID", Convert.ToInt32(job.EncodeType));

            // Without an InputConnection the id keeps its InitField default, which the next test
            // turns into NULL unless it is above zero.
            if (job.InputConnection != null)
                inputConnectionId = job.InputConnection.id;

            if (inputConnectionId > 0)
                dbParameters.Add("INPUTCONNECTIONID", inputConnectionId);
            else
                dbParameters.Add("INPUTCONNECTIONID", DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                           CommandType.Text, sSQL, dbParameters, false);

            // Reads the new job's id on the same connection and transaction as the insert.
            return (int)dbProvider.GetIdentity("TBNDDJOB", dbConnection, dbTransaction);
        }

        #endregion
    }
}
