/*
 * Stores named sets of dynamic field definitions in the TBDYNAMICFIELD table and reads them back,
 * keeping each set's field list as a single XML text column. Writes pass the list through
 * EncodeDynamicFields before the insert or update, and the lookup by id passes the stored XML back
 * through DecodeDynamicFields, so the two methods must agree on element names and value formats.
 * Every query runs on the inherited dbConnection and dbTransaction, and parameter names are built
 * from the provider's prefix so the same SQL works across providers.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.Util;
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using JalvaTec.eForms.VO;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Persistir dados no banco de DynamicField
    /// </summary>
    public abstract class AbstractDynamicFieldDAOImpl : AbstractDAOImpl, IDynamicFieldDAO
    {
        /// <summary>
        /// Resolved once per instance, when the object is constructed, from the connector service
        /// factory singleton.
        /// </summary>
        protected IDynamicFieldService serviceDynamicField = (IDynamicFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);
        #region IDynamicFieldDAO Members

        /// <summary>
        /// Implementação do método para salvar DynamicFields
        /// </summary>
        /// <param name="objDynamicField">Parametro com DynamicField.</param>
        public void InsertDynamicField(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields objDynamicField)
        {
            //Inicializa a String do Cmd
            string cmd = string.Format("INSERT INTO TBDYNAMICFIELD(NAME,XML) VALUES ({0}NAME, {0}XML)", dbProvider.DBParameterPrefix());

            // Cria o DataBaseParameters
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Adiciona os campos e valores a ser atualizado.
            parameters.Add("NAME", objDynamicField.Name);
            // The whole field list is stored as one XML string; a null Fields list fails inside
            // EncodeDynamicFields when it reads the count, before any SQL runs.
            parameters.Add("XML", EncodeDynamicFields(objDynamicField.Fields));

            // Executa a query
            DataBaseHelper.ExecuteNonQuery(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                cmd,
                parameters,
                false);
        }

        /// <summary>
        /// Implementação do método para Remover Campo dinamico
        /// </summary>
        /// <param name="id">Parametro com id.</param>
        public void RemoveDynamicField(int id)
        {
            //Inicializa a String do Cmd
            string dbParameter = dbProvider.DBParameterPrefix();

            // Cria o DataBaseParameters
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Cria o parametro id
            IDataParameter param = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32);
            // The same collection serves both statements below, so it is cleared and refilled
            // before the delete.
            parameters.Add(param);

            // Verifica se o campo dinâmico está associado a algum job de saída
            string cmdCheck = @"SELECT COUNT(*) FROM TBNDDJOB WHERE DYNAMICFIELDID = {0}ID";
            // With a prefix such as "@" this becomes "... WHERE DYNAMICFIELDID = @ID", matching
            // the parameter named ID.
            cmdCheck = string.Format(cmdCheck, dbParameter);
            // The check and the delete use the same connection and transaction, so the delete only
            // runs after the count has been read on that transaction.
            int amountJob = System.Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, cmdCheck, parameters));

            // Se sim - lança exceção
            if (amountJob > 0)
                throw new BusinessException("Não é possível excluir o campo dinâmico selecionado pois está vinculado a um Job.");

            //Inicializa a String do Cmd
            string cmd = @"DELETE FROM TBDYNAMICFIELD WHERE ID = {0}ID";
            // The delete runs only when the count above was zero; otherwise the BusinessException
            // leaves the row untouched.
            cmd = string.Format(cmd, dbParameter);

            // Limpa a coleção
            parameters.Clear();

            // Cria o parametro id
            param = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32);
            // A fresh ID parameter is created after Clear so the delete command gets exactly one
            // ID parameter.
            parameters.Add(param);

            // Executa a query
            DataBaseHelper.ExecuteNonQuery(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                cmd,
                parameters,
                false);
        }

        /// <summary>
        /// Implementação do método para Update campo dinamico
        /// </summary>
        /// <param name="objDynamicField">Parametro com DynamicField.</param>
        public void UpdateDynamicField(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields objDynamicField)
        {
            //Inicializa a String do Cmd
            string cmd = string.Format("UPDATE TBDYNAMICFIELD SET NAME = {0}NAME, XML = {0}XML WHERE ID = {0}ID",
                                       dbProvider.DBParameterPrefix());

            // Cria o DataBaseParameters
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Adiciona os campos e valores a ser atualizado.
            parameters.Add("NAME", objDynamicField.Name);
            // The XML column is fully replaced with the newly encoded list rather than merged with
            // the stored one.
            parameters.Add("XML", EncodeDynamicFields(objDynamicField.Fields));
            // The affected-row count from ExecuteNonQuery is ignored, so an ID that matches no row
            // updates nothing and raises no error here.
            parameters.Add("ID", objDynamicField.ID);

            // Executa a query
            DataBaseHelper.ExecuteNonQuery(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                cmd,
                parameters,
                false);
        }

        /// <summary>
        /// Implementação do método que encontra todos DynamicField
        /// </summary>
        public DataSet FindAllDynamicFields()
        {
            // Returns the raw columns, including the XML text undecoded; callers wanting FieldBase
            // objects must call DecodeDynamicFields themselves.
            string cmd = @"SELECT * FROM TBDYNAMICFIELD";

            return DataBaseHelper.ExecuteDataSet(
                                     dbConnection,
                                     dbTransaction,
                                     CommandType.Text,
                                     cmd);
        }

        /// <summary>
        /// Implementação do método para buscar DynamicField pelo Id
        /// </summary>
        /// <param name="id">Parametro com id do DynamicField.</param>
        public JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields FindDynamicFieldByCode(int id)
        {
            // This empty instance is returned as is when no row matches, so callers get an object
            // with default ID, Name and Fields rather than null.
            JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields objDynamicField = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields();

            //Inicializa a String do Cmd
            string dbParameter = dbProvider.DBParameterPrefix();

            // Cria o DataBaseParameters
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Cria o parametro id.
            IDataParameter param = dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int32);
            // Same ID parameter pattern as RemoveDynamicField, typed as Int32.
            parameters.Add(param);

            string cmd = @"SELECT * FROM TBDYNAMICFIELD WHERE ID = {0}ID";
            cmd = string.Format(cmd, dbParameter);

            // Executa a query
            DataSet ds = DataBaseHelper.ExecuteDataSet(
                                               dbConnection,
                                               dbTransaction,
                                               CommandType.Text,
                                               cmd,
                                               parameters);

            // Caso tenha o registro.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row is read; the ID value goes through its string form before
                // conversion.
                objDynamicField.ID = Convert.ToInt32(ds.Tables[0].Rows[0]["ID"].ToString());
                objDynamicField.Name = ds.Tables[0].Rows[0]["NAME"].ToString();
                // Decoding fails here if the stored XML is empty or malformed, since
                // XDocument.Parse throws on such input.
                objDynamicField.Fields = DecodeDynamicFields(ds.Tables[0].Rows[0]["XML"].ToString());
            }
            return objDynamicField;
        }
        #endregion
        /// <summary>
        /// Recebe uma List de Campos dinâmicos e monta xml
        /// </summary>
        /// <param name="list">Uma List com os campos dinâmicos.</param>
        protected string EncodeDynamicFields(List<FieldBase> list)
        {
            // The writer targets an in-memory StringWriter, and no WriteStartDocument call is
            // made, so the result has no XML declaration.
            var stringWriter = new StringWriter();
            var writer = new XmlTextWriter(stringWriter);

            writer.Formatting = Formatting.Indented;

            // Produces dynamicFieldDefinition > fields total="N" > field*, each field holding a
            // type element followed by that type's values.
            writer.WriteStartElement("dynamicFieldDefinition");
            writer.WriteStartElement("fields");
            // total is the list length, so a field of an unrecognized type still counts even
            // though its element stays empty; DecodeDynamicFields never reads this attribute.
            writer.WriteAttributeString("total", list.Count.ToString());

            foreach (FieldBase field in list)
            {
                writer.WriteStartElement("field");

                // The type checks run in order and the first match wins, so a field is written
                // under one type name only.
                if (field is DynamicField)
                {
                    writer.WriteElementString("type", "DynamicField");
                    writer.WriteElementString("fieldPDF", ((DynamicField)field).FieldPDF);
                    writer.WriteElementString("fieldName", ((DynamicField)field).FieldName);
                    // bool.ToString writes "True" or "False", which Convert.ToBoolean in
                    // DecodeDynamicFields parses back.
                    writer.WriteElementString("beginInLine", ((DynamicField)field).BeginInLine.ToString());
                    // An int writes as plain digits, e.g. CharacterAmount 10 becomes
                    // <characterAmount>10</characterAmount>.
                    writer.WriteElementString("characterAmount", ((DynamicField)field).CharacterAmount.ToString());
                    writer.WriteElementString("multiplesLines", ((DynamicField)field).MultipleLines.ToString());
                    writer.WriteElementString("breakCharacters", ((DynamicField)field).BreakCharacters);
                }
                else if (field is ReplicateField)
                {
                    writer.WriteElementString("type", "ReplicateField");
                    // A ReplicateField carries only its PDF field name.
                    writer.WriteElementString("fieldPDF", ((ReplicateField)field).FieldPDF);
                }
                else if (field is BreakField)
                {
                    writer.WriteElementString("type", "BreakField");
                    writer.WriteElementString("fieldPDF", ((BreakField)field).FieldPDF);
                    // A BreakField writes no fieldName, beginInLine or multiplesLines, so decoding
                    // leaves those unset for it.
                    writer.WriteElementString("characterAmount", ((BreakField)field).CharacterAmount.ToString());
                    writer.WriteElementString("breakCharacters", ((BreakField)field).BreakCharacters);
                }

                // Closes the field element even when no branch matched, leaving an empty field
                // element.
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndElement();

            // Close writes the pending end tags and flushes into stringWriter, so this must happen
            // before ToString is read.
            writer.Close();

            return stringWriter.ToString();
        }
        /// <summary>
        /// Recebe um XML e converte em List DynamicFields
        /// </summary>
        /// <param name="xml">Uma String que contém xml.</param>
        public List<FieldBase> DecodeDynamicFields(string xml)
        {
            // An empty list is returned when the document holds no field elements.
            List<FieldBase> list = new List<FieldBase>();
            // The number of entries comes from the field elements actually found, not from the
            // total attribute.
            XDocument document = XDocument.Parse(xml);
            var fields = document.FindElements("field");

            foreach (XElement item in fields)
            {
                // Each child value is read even if the field's type does not use it; type decides
                // which values are applied.
                string type = item.FindChild("type")?.ValueOrDefault();
                string fieldPDF = item.FindChild("fieldPDF").ValueOrDefault();
                string fieldName = item.FindChild("fieldName").ValueOrDefault();
                string beginInLine = item.FindChild("beginInLine").ValueOrDefault();
                string characterAmount = item.FindChild("characterAmount").ValueOrDefault();
                string multiplesLines = item.FindChild("multiplesLines").ValueOrDefault();
                string breakCharacters = item.FindChild("breakCharacters").ValueOrDefault();
                // A field with no type or an unknown type matches no case and is silently skipped,
                // so the result can be shorter than the stored list.
                switch (type)
                {
                    case "DynamicField":
                        DynamicField fld = new DynamicField();
                        fld.FieldPDF = fieldPDF;
                        fld.FieldName = fieldName;
                        // Blank values leave the property at its default instead of calling
                        // Convert on an empty string, which would throw.
                        if (!string.IsNullOrWhiteSpace(beginInLine))
                            fld.BeginInLine = System.Convert.ToBoolean(beginInLine);
                        if (!string.IsNullOrWhiteSpace(characterAmount))
                            fld.CharacterAmount = System.Convert.ToInt32(characterAmount);
                        if (!string.IsNullOrWhiteSpace(multiplesLines))
                            fld.MultipleLines = System.Convert.ToBoolean(multiplesLines);
                        // Copied as read, with no blank check.
                        fld.BreakCharacters = breakCharacters;
                        list.Add(fld);
                        break;
                    case "ReplicateField":
                        // Only FieldPDF is restored, matching what EncodeDynamicFields writes for
                        // this type.
                        ReplicateField rfld = new ReplicateField();
                        rfld.FieldPDF = fieldPDF;
                        list.Add(rfld);
                        break;
                    case "BreakField":
                        BreakField brk = new BreakField();
                        brk.FieldPDF = fieldPDF;
                        // Same blank guard as for DynamicField; for "12" the CharacterAmount
                        // becomes 12.
                        if (!string.IsNullOrWhiteSpace(characterAmount))
                            brk.CharacterAmount = System.Convert.ToInt32(characterAmount);
                        brk.BreakCharacters = breakCharacters;
                        list.Add(brk);
                        break;
                }
            }
            // Fields come back in document order, which is the order EncodeDynamicFields wrote
            // them.
            return list;
        }
    }
}
