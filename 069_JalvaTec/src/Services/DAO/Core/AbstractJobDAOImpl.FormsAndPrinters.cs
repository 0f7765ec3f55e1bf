/*
 * Persists the configuration records behind jobs and printing: CTeOS and MDFe formulary settings
 * stored as serialized XML, import mappers, forms, and printers with their printer keys. All of it
 * goes through DataBaseHelper on the class's shared dbConnection and dbTransaction. The Encode
 * helpers serialize formulary objects on write, and the Decode helpers rebuild them on read and
 * copy the row id onto the result. Each Add method inserts first and only then asks dbProvider for
 * the new identity. Remove methods count or scan the rows that point at the record and throw
 * BusinessException instead of deleting while any reference remains.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
	public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, IDatabaseDAO
	{
		#region Others

		#region CTeOS

        /// <summary>
        /// Formata o xml de configuração do job CTeOS
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private FormularyCTeOS DecodeConfigCTeOSFormulary(String xml, Int32 id)
        {
            // Deserializes the stored settings XML. Id is then overwritten with the row's id
            // column, so the object carries the database key whatever the XML holds;
            // SetCTeOSFormulary later uses that Id in its WHERE clause.
            FormularyCTeOS returnValue = (FormularyCTeOS)JalvaTec.eForms.VO.Util.CoreUtil.Deserialize(xml, typeof(FormularyCTeOS));
            returnValue.Id = id;

            return returnValue;
        }

        #endregion

		#endregion

		#region Methods for JalvaTec.eForms.Services.Business.Job

		#region CTeOS

        /// <summary>
        /// Adiciona a configuração do CTeOSFormulary no banco de dados
        /// </summary>
        /// <param name="Formulary"></param>
        /// <returns></returns>
        public virtual Int32 AddCTeOSFormulary(FormularyCTeOS Formulary)
        {
            // The kind column separates CTeOS settings from other kinds in the shared
            // TBFORMULARYSETTINGS table. GetCTeOSFormularys filters on the same
            // FormularyKindEnum.CTeOS.GetHashCode() expression, so the two must stay in step. Each
            // {0} becomes the prefix from DBParameterPrefix, so the placeholder syntax matches the
            // active provider.
            String sqlIns = String.Format(@"INSERT INTO TBFORMULARYSETTINGS (settingsxml, kind) VALUES ({0}SETTINGSXML, {0}KIND)",
                                           dbProvider.DBParameterPrefix());
            DataBaseParameters dbParametersIns = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            dbParametersIns.Add("SETTINGSXML", EncodeFormularyCTeOSFields(Formulary));
            dbParametersIns.Add("KIND", FormularyKindEnum.CTeOS.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text,
                                          sqlIns, dbParametersIns, false);

            // The identity is requested only after the insert has run, on the same connection and
            // transaction the insert used, and it is returned as the new row's key.
            Int32 lastKey = (Int32)dbProvider.GetIdentity("TBFORMULARYSETTINGS", dbConnection, dbTransaction);
            return lastKey;
        }

        /// <summary>
        /// Busca as formulas de configuração do CTeOS
        /// </summary>
        /// <returns></returns>
        public List<FormularyCTeOS> GetCTeOSFormularys()
        {
            // Reads only the CTeOS rows of the shared table; rows of other kinds are excluded by
            // the KIND parameter.
            String sql = String.Format(@"SELECT * FROM TBFORMULARYSETTINGS WHERE KIND = {0}KIND",
                                       dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            dbParameters.Add("KIND", FormularyKindEnum.CTeOS.GetHashCode());

            List<FormularyCTeOS> returnValue = new List<FormularyCTeOS>();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, dbParameters);
            // Each row is decoded from its settingsxml column and tagged with its id. An empty
            // table yields an empty list, not null.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                returnValue.Add(DecodeConfigCTeOSFormulary(row["settingsxml"].ToString(), Convert.ToInt32(row["id"])));
            }

            return returnValue;
        }

        /// <summary>
        /// Atualiza a configuração do CTeOSFormulary no banco de dados
        /// </summary>
        /// <param name="Formulary"></param>
        public virtual void SetCTeOSFormulary(FormularyCTeOS Formulary)
        {
            // Only settingsxml is rewritten; the kind column keeps the value written by
            // AddCTeOSFormulary. The row is located by Formulary.Id, so an Id that matches no row
            // leaves the table unchanged.
            String sqlIns = String.Format(@"UPDATE TBFORMULARYSETTINGS SET settingsxml = {0}SETTINGSXML WHERE ID = {0}ID",
                                           dbProvider.DBParameterPrefix());
            DataBaseParameters dbParameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            dbParameters.Add("SETTINGSXML", EncodeFormularyCTeOSFields(Formulary));
            dbParameters.Add("ID", Formulary.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text,
                                          sqlIns, dbParameters, false);
        }

        /// <summary>
        /// Remove a configuração do CTeOSFormulary do banco de dados
        /// </summary>
        public void RemoveCTeOSFormulary(Int32 id)
        {
            // Deletion passes three reference checks in order. First come jobs pointing at this id
            // through FORMULARYSETTINGSID, then CTeOS jobs naming it as contingency formulary
            // inside their XML, then the cold import output settings. The row is deleted only when
            // all three find nothing.
            string sql = "SELECT COUNT(*) FROM TBNDDJOB WHERE FORMULARYSETTINGSID = " + id.ToString();
            object count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);

            // The COUNT(*) scalar is compared as text, so the inner path runs only when it prints
            // as 0. Any direct job reference goes to the final else and throws the job message.
            if (count.ToString() == "0")
            {


                bool existsContingencyFormulary = false;

                //Caso o Id esteja vinculado aos jobs configurados
                string sqlJobCTeOS = string.Format(@"SELECT CTEFORMULARYXML FROM TBNDDJOB WHERE KIND = {0}",
                                                   (int)TorrelioJobType.CTeOS);

                // Loads the formulary XML of every CTeOS job, because the contingency link sits
                // inside that XML and cannot be counted by a column filter like the direct
                // reference.
                DataSet dsJobCTeOS = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
                                                                   System.Data.CommandType.Text, sqlJobCTeOS);

                foreach (DataRow row in dsJobCTeOS.Tables[0].Rows)
                {
                    // XDocument.Parse throws XmlException for an empty or malformed column value,
                    // which aborts the whole removal before anything is deleted.
                    XDocument formulary = XDocument.Parse(row["CTEFORMULARYXML"].ToString());

                    string contingencyFormularyId = formulary.FindElement("contingencyFormularyId").ValueOrDefault();

                    // A job without the element, or with an empty value, is skipped, while a
                    // non-numeric value makes int.Parse throw FormatException. The loop stops at
                    // the first match, since one reference is enough to block deletion.
                    if (!String.IsNullOrEmpty(contingencyFormularyId) && int.Parse(contingencyFormularyId) == id)
                    {
                        existsContingencyFormulary = true;
                        break;
                    }
                }

				// Type 12 selects the cold import parameters. Only the first returned row is
				// deserialized and inspected; with no row, existsInColdImport stays false.
				string sqlICMSColdImport = string.Format(@"SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 12");
				DataTable dtResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
																   CommandType.Text, sqlICMSColdImport).Tables[0];

				bool existsInColdImport = false;

				if (dtResult.Rows.Count > 0)
				{
					JalvaTec.eForms.Services.Business.Config.ConfigColdImportXmlVO configVO = CoreUtil.Deserialize<JalvaTec.eForms.Services.Business.Config.ConfigColdImportXmlVO>(dtResult.Rows[0]["parametersxml"].ToString());

					// Every output entry is checked, and any entry whose CteFormularyId equals id
					// marks the formulary as used by cold import.
					foreach (var outputConfig in configVO.OutputColdImportConfigXmlList)
					{
						if (outputConfig.CteFormularyId == id) existsInColdImport = true;
					}
				}

				// Example: with no direct job, no contingency match, and one cold import output
				// whose CteFormularyId equals id, existsInColdImport is true and the else branch
				// throws instead of deleting.
				if (!existsContingencyFormulary && !existsInColdImport)
                {
                    sql = "DELETE FROM TBFORMULARYSETTINGS WHERE ID = " + id.ToString();
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
                }
				else
				{
					string alert = "O formulário não pode ser excluído pois está vinculado a um Job";
					// When both checks match, the cold import message wins because it overwrites
					// the job message before the throw.
					if (existsInColdImport) alert = "O formulário não pode ser excluído pois está vinculado no Cold Import";
					throw new BusinessException(alert);
                }
            }
            else
			    throw new BusinessException("O formulário não pode ser excluído pois está vinculado a um Job");
		}

        /// <summary>
        /// Busca as configurações de CTeOSFormulary pelo id
        /// </summary>
        /// <returns></returns>
        public FormularyCTeOS FindCTeOSFormularyByCode(Int32 id)
        {
            String sql = String.Format(@"SELECT * FROM TBFORMULARYSETTINGS WHERE ID = {0}",
                                        id);

            DataTable dt = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, 
                                                            System.Data.CommandType.Text, sql).Tables[0];

            FormularyCTeOS returnValue = null;

            // Assumes the id exists. With no matching row, the DataRowCollection indexer throws
            // IndexOutOfRangeException, so the method never returns null.
            DataRow row = dt.Rows[0];
            returnValue =  DecodeConfigCTeOSFormulary(row["settingsxml"].ToString(), Convert.ToInt32(row["id"]));

            return returnValue;
        }

		#endregion CTeOS

		#region MDFe

		/// <summary>
		/// Serializa os campos do formulario de configuração MDFe no banco de dados
		/// </summary>
		/// <param name="configMDFeFormulary"></param>
		/// <returns></returns>
		protected string EncodeFormularyMDFeFields(FormularyMDFe configMDFeFormulary)
		{
			// Produces the settingsxml text written by AddMDFeFormulary and SetMDFeFormulary and
			// read back by DecodeConfigMDFeFormulary.
			return JalvaTec.eForms.VO.Util.CoreUtil.SerializeWithoutXmlReader(configMDFeFormulary);
		}

		/// <summary>
		/// Formata o xml de configuração do job MDFe
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		private FormularyMDFe DecodeConfigMDFeFormulary(String xml, Int32 id)
		{
			JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe returnValue = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe();
			// The deserialized object replaces the one created above. Its Id is then set from the
			// row id, as in the CTeOS decoder.
			returnValue = (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe)JalvaTec.eForms.VO.Util.CoreUtil.Deserialize(xml, typeof(FormularyMDFe));
			returnValue.Id = id;

			return returnValue;
		}

		/// <summary>
		/// Adiciona a configuração do MDFeFormulary no banco de dados
		/// </summary>
		/// <param name="Formulary"></param>
		/// <returns></returns>
		public virtual Int32 AddMDFeFormulary(FormularyMDFe Formulary)
		{
			// MDFe settings have their own table, so unlike the CTeOS insert no kind column is
			// written.
			String sqlIns = String.Format(@"INSERT INTO TBMDFEFORMULARYSETTINGS (settingsxml) VALUES ({0}SETTINGSXML)",
										   dbProvider.DBParameterPrefix());
			DataBaseParameters dbParametersIns = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
			dbParametersIns.Add("SETTINGSXML", EncodeFormularyMDFeFields(Formulary));

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text,
										  sqlIns, dbParametersIns, false);

			// As with the other inserts, the identity is read only after the insert has executed
			// on the same connection and transaction.
			Int32 lastKey = (Int32)dbProvider.GetIdentity("TBMDFEFORMULARYSETTINGS", dbConnection, dbTransaction);
			return lastKey;
		}

		/// <summary>
		/// Busca as formulas de configuração do MDFe
		/// </summary>
		/// <returns></returns>
		public List<FormularyMDFe> GetMDFeFormularys()
		{
			// No filter is applied, so every row of TBMDFEFORMULARYSETTINGS is returned, each
			// decoded with its id.
			String sql = String.Format(@"SELECT * FROM TBMDFEFORMULARYSETTINGS");

			List<FormularyMDFe> returnValue = new List<FormularyMDFe>();
			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				returnValue.Add(DecodeConfigMDFeFormulary(row["settingsxml"].ToString(), Convert.ToInt32(row["id"])));
			}

			return returnValue;
		}

		/// <summary>
		/// Atualiza a configuração do MDFeFormulary no banco de dados
		/// </summary>
		/// <param name="Formulary"></param>
		public virtual void SetMDFeFormulary(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe Formulary)
		{
			// Rewrites only the XML of the row whose ID equals Formulary.Id; an unknown Id updates
			// nothing.
			String sqlIns = String.Format(@"UPDATE TBMDFEFORMULARYSETTINGS SET settingsxml = {0}SETTINGSXML WHERE ID = {0}ID",
										   dbProvider.DBParameterPrefix());
			DataBaseParameters dbParameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
			dbParameters.Add("SETTINGSXML", EncodeFormularyMDFeFields(Formulary));
			dbParameters.Add("ID", Formulary.Id);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text,
										  sqlIns, dbParameters, false);
		}

		/// <summary>
		/// Remove a configuração do MDFeFormulary do banco de dados
		/// </summary>
		public void RemoveMDFeFormulary(Int32 id)
		{
			// Same shape as the CTeOS removal, without the cold import step. Direct references
			// through MDFEFORMULARYSETTINGSID are counted first, then MDFe jobs whose formulary
			// XML names this id as contingencyFormularyId are scanned.
			string sql = "SELECT COUNT(*) FROM TBNDDJOB WHERE MDFEFORMULARYSETTINGSID = " + id.ToString();
			object count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);

			if (count.ToString() == "0")
			{
				bool existsContingencyFormulary = false;

				//Caso o Id esteja vinculado aos jobs configurados
				string sqlJobMDFe = string.Format(@"SELECT MDFEFORMULARYXML FROM TBNDDJOB WHERE KIND = {0}",
												   (int)TorrelioJobType.MDFe);

				DataSet dsJobMDFe = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
																   System.Data.CommandType.Text, sqlJobMDFe);

				foreach (DataRow row in dsJobMDFe.Tables[0].Rows)
				{
					// Parsing throws on an empty or malformed XML value, and int.Parse below
					// throws on a non-numeric id; either stops the removal before the delete.
					XDocument formulary = XDocument.Parse(row["MDFEFORMULARYXML"].ToString());

					string contingencyFormularyId = formulary.FindElement("contingencyFormularyId").ValueOrDefault();

					if (!String.IsNullOrEmpty(contingencyFormularyId) && int.Parse(contingencyFormularyId) == id)
					{
						existsContingencyFormulary = true;
						break;
					}
				}

				// The contingency branch and the direct-reference branch throw the same MDF-e
				// message, so a caller cannot tell which link blocked the delete.
				if (!existsContingencyFormulary)
				{
					sql = "DELETE FROM TBMDFEFORMULARYSETTINGS WHERE ID = " + id.ToString();
					DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
				}
				else
				{
					string alert = "O formulário não pode ser excluído pois está vinculado a um Job MDF-e.";
					throw new BusinessException(alert);
				}
			}
			else
				throw new BusinessException("O formulário não pode ser excluído pois está vinculado a um Job MDF-e.");
		}

		/// <summary>
		/// Busca as configurações de MDFeFormulary pelo id
		/// </summary>
		/// <returns></returns>
		public FormularyMDFe FindMDFeFormularyByCode(Int32 id)
		{
			// String.Format receives an already concatenated string with no placeholders, so it
			// returns the text unchanged.
			String sql = String.Format(@"SELECT * FROM TBMDFEFORMULARYSETTINGS WHERE ID = " + id.ToString());

			DataTable dt = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction,
															System.Data.CommandType.Text, sql).Tables[0];

			JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe returnValue = null;

			// As in FindCTeOSFormularyByCode, an id with no row makes Rows[0] throw
			// IndexOutOfRangeException.
			DataRow row = dt.Rows[0];
			returnValue = DecodeConfigMDFeFormulary(row["settingsxml"].ToString(), Convert.ToInt32(row["id"]));

			return returnValue;
		}

		#endregion MDFe

		#region Import

		/// <summary>
		/// Insere o novo modelo de importação
		/// </summary>
		/// <param name="objMapper"></param>
		/// <returns></returns>
		public virtual int AddMapper(MapperVO objMapper)
		{
			// The {0} markers are replaced by the provider's parameter prefix before the
			// parameters are bound.
			string sqlIns = "INSERT INTO TBMAPPER (NAME, MAPPERDATA, FORMID) VALUES ({0}NAME, {0}MAPPERDATA, {0}FORMID)";
			sqlIns = String.Format(sqlIns, dbProvider.DBParameterPrefix());

			// Parameters are built through the provider with explicit DbType values: NAME and
			// MAPPERDATA are bound as strings and FORMID as Int32.
			JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			System.Data.IDataParameter param1 = provider.CreateParameter("NAME", objMapper.name, System.Data.ParameterDirection.Input, System.Data.DbType.String);
			System.Data.IDataParameter param2 = provider.CreateParameter("MAPPERDATA", objMapper.mapperData, System.Data.ParameterDirection.Input, System.Data.DbType.String);
			System.Data.IDataParameter param3 = provider.CreateParameter("FORMID", objMapper.formid, System.Data.ParameterDirection.Input, System.Data.DbType.Int32);

			DataBaseParameters parameters = new DataBaseParameters();
			parameters.Add(param1);
			parameters.Add(param2);
			parameters.Add(param3);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqlIns, parameters, false);
			// The new TBMAPPER key is read after the insert on the same connection and
			// transaction.
			int key = (int)dbProvider.GetIdentity("TBMAPPER", dbConnection, dbTransaction);
			return key;
		}

        /// <summary>
        /// Retorna o mapeamento de Importação
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataSet GetMapper(int id)
        {
            // InitField.iNumberOpt acts as the no-filter value: passing it returns every mapper,
            // while any other id restricts the query to that row.
            string sqlWhere = string.Empty;
            string sql = "SELECT ID, NAME, MAPPERDATA, FORMID FROM TBMAPPER";

            if (id != InitField.iNumberOpt)
            {
                sqlWhere += "AND ID = " + id.ToString() + " ";
			}

			// Each condition begins with AND, and Substring(4) strips the leading "AND " of the
			// first one. Example: id 7 builds "AND ID = 7 ", which becomes " WHERE ID = 7 ". With
			// no condition the SQL stays unfiltered.
			sql += sqlWhere.Length > 0 ? " WHERE " + sqlWhere.Substring(4) : string.Empty;

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
		}

        /// <summary>
        /// Atualiza os dados de importação
        /// </summary>
        /// <param name="objMapper"></param>
        /// <returns></returns>
        public virtual void SetMapper(MapperVO objMapper)
        {
            // All four values, including the ID in the WHERE clause, are bound as parameters.
            // Every column is overwritten, so the caller must supply the complete mapper.
            string sqlUpd = "UPDATE TBMAPPER SET NAME = {0}NAME, MAPPERDATA = {0}MAPPERDATA, FORMID = {0}FORMID WHERE ID = {0}ID";

			sqlUpd = string.Format(sqlUpd, dbProvider.DBParameterPrefix());

			JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			System.Data.IDataParameter param1 = provider.CreateParameter("NAME", objMapper.name, System.Data.ParameterDirection.Input, System.Data.DbType.String);
			System.Data.IDataParameter param2 = provider.CreateParameter("MAPPERDATA", objMapper.mapperData, System.Data.ParameterDirection.Input, System.Data.DbType.String);
			System.Data.IDataParameter param3 = provider.CreateParameter("FORMID", objMapper.formid, System.Data.ParameterDirection.Input, System.Data.DbType.Int32);
			System.Data.IDataParameter param4 = provider.CreateParameter("ID", objMapper.id, System.Data.ParameterDirection.Input, System.Data.DbType.Int32);

			DataBaseParameters parameters = new DataBaseParameters();
			parameters.Add(param1);
			parameters.Add(param2);
			parameters.Add(param3);
			parameters.Add(param4);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqlUpd, parameters, false);
        }

        /// <summary>
        /// Exclui o mapeamento de Importação
        /// </summary>
        /// <param name="id"></param>
        public void RemoveMapper(int id)
        {
            // A mapper referenced by any TBFORMULARY row through MAPPERID is kept. The count must
            // read as 0 for the delete to run.
            string sql = "SELECT COUNT(MAPPERID) FROM TBFORMULARY WHERE MAPPERID = " + id.ToString();
			object count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);

			if (count.ToString() == "0")
			{
				sql = "DELETE FROM TBMAPPER WHERE ID = " + id.ToString();
				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
			}
			else
			{
				throw new BusinessException("O Mapeamento não pode ser excluído pois está vinculado a um formulário.");
			}
        }
        #endregion

        #region Forms

        /// <summary>
        /// Insere o novo modelo de formulário
        /// </summary>
        /// <param name="objForm"></param>
        /// <returns></returns>
        public virtual int AddForm(FormVO objForm)
        {
			// Same insert-then-identity order as the other Add methods; the value returned is the
			// new TBFORM key.
			string sqlIns = "INSERT INTO TBFORM (NAME, FORMDATA) VALUES({0}NAME, {0}FORMDATA)";
			sqlIns = String.Format(sqlIns, dbProvider.DBParameterPrefix());

			JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			System.Data.IDataParameter param1 = provider.CreateParameter("NAME", objForm.name, System.Data.ParameterDirection.Input, System.Data.DbType.String);
			System.Data.IDataParameter param2 = provider.CreateParameter("FORMDATA", objForm.FormData, System.Data.ParameterDirection.Input, System.Data.DbType.String);

			DataBaseParameters parameters = new DataBaseParameters();
			parameters.Add(param1);
			parameters.Add(param2);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqlIns, parameters, false);
			int key = (int)dbProvider.GetIdentity("TBFORM", dbConnection, dbTransaction);
			return key;
		}

        /// <summary>
        /// Retorna os formulários
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataSet GetForm(int id)
        {
            // Uses the same iNumberOpt sentinel and AND-stripping WHERE assembly as GetMapper.
            string sqlWhere = string.Empty;
            string sql = "SELECT ID, NAME, FORMDATA FROM TBFORM";

            if (id != InitField.iNumberOpt)
            {
                sqlWhere += "AND ID = " + id.ToString() + " ";
            }

            sql += sqlWhere.Length > 0 ? " WHERE " + sqlWhere.Substring(4) : string.Empty;


            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
		}

		/// <summary>
		/// Retorna os formulários somente para preenchimento do datagrid
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataSet GetFormsForDatagrid(int id)
        {
            // Returns only ID and NAME, leaving out FORMDATA; filtering works as in GetForm.
            string sqlWhere = string.Empty;
            string sql = "SELECT ID, NAME FROM TBFORM";

            if (id != InitField.iNumberOpt)
            {
                sqlWhere += "AND ID = " + id.ToString() + " ";
            }

			sql += sqlWhere.Length > 0 ? " WHERE " + sqlWhere.Substring(4) : string.Empty;


			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
		}

		/// <summary>
		/// Atualiza os dados do formulário
		/// </summary>
		/// <param name="objForm"></param>
		/// <returns></returns>
		public virtual void SetForm(FormVO objForm)
        {
            // The form id is concatenated into the text before Format runs, while NAME and
            // FORMDATA are bound as parameters. Format then replaces only the {0} markers with the
            // prefix.
            string sqlUpd = "UPDATE TBFORM SET NAME = {0}NAME, FORMDATA = {0}FORMDATA WHERE ID = " + objForm.id.ToString();

			sqlUpd = string.Format(sqlUpd, dbProvider.DBParameterPrefix());

			JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			System.Data.IDataParameter param1 = provider.CreateParameter("NAME", objForm.name, System.Data.ParameterDirection.Input, System.Data.DbType.String);
			System.Data.IDataParameter param2 = provider.CreateParameter("FORMDATA", objForm.FormData, System.Data.ParameterDirection.Input, System.Data.DbType.String);

			DataBaseParameters parameters = new DataBaseParameters();
			parameters.Add(param1);
			parameters.Add(param2);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqlUpd, parameters, false);
        }

        /// <summary>
        /// Exclui o formulário
        /// </summary>
        /// <param name="id"></param>
        public void RemoveForm(int id)
        {
            // Forms are referenced by mappers through TBMAPPER.FORMID. Together with RemoveMapper,
            // removal has to proceed from TBFORMULARY references to mappers and then to forms.
            string sql = "SELECT COUNT(FORMID) FROM TBMAPPER WHERE FORMID = " + id.ToString();
			object count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);

			if (count.ToString() == "0")
			{
				sql = "DELETE FROM TBFORM WHERE ID = " + id.ToString();
				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
			}
			else
			{
				throw new BusinessException("O Form não pode ser excluído pois está vinculado a um mapeador.");
			}
        }

        #endregion

        #region Printer

        /// <summary>
        /// Insere a nova impressora
        /// </summary>
        /// <param name="objPrinter"></param>
        /// <returns></returns>
        public virtual Int32 AddPrinter(PrinterVO objPrinter)
        {
            // The statement uses a parameter named PRINTERNAME for the NAME column; the Add call
            // below must use the same name.
            string sqlIns = String.Format(@"INSERT INTO TBPRINTER (NAME, DRIVERID) VALUES ({0}PRINTERNAME, {0}DRIVERID)", dbProvider.DBParameterPrefix());
			DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
			parameters.Add("PRINTERNAME", objPrinter.name);
            // DRIVERID is stored as NULL when the printer has no Driver object or its Id is not
            // positive.
            parameters.Add("DRIVERID", objPrinter.Driver != null && objPrinter.Driver.Id > 0 ? (object)objPrinter.Driver.Id : DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqlIns, parameters, false);
            // The new printer id is needed before key rows can reference it, so InsertPrinterKeys
            // runs only after GetIdentity returns.
            Int32 key = (int)dbProvider.GetIdentity("TBPRINTER", dbConnection, dbTransaction);

            // Salva os PrinterKeys
            InsertPrinterKeys(key, objPrinter.PrinterKeys);

            return key;
        }

        /// <summary>
        /// Retorna a impressora
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual DataSet GetPrinter(int id, string name)
        {
            string sqlWhere = string.Empty;
            // The LEFT JOINs give one row per key row, and one row with null key columns for a
            // printer without keys. COALESCE shows the stored PRINTERKEY or, when it is null, the
            // linked user's name, as for rows written by InsertPrinterKeyByUserId.
            string sql = @"SELECT P.ID, P.NAME, P.DRIVERID, COALESCE(PK.PRINTERKEY,U.NAME) AS PRINTERKEY, U.ID AS USERID  FROM TBPRINTER P
                            LEFT JOIN TBPRINTERKEYS PK ON P.ID = PK.PRINTERID
                            LEFT JOIN TBUSER U ON U.ID = PK.USERID ";

			DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);

			// iNumberOpt and iTextOpt are the no-filter values for id and name; any other value
			// adds its condition and the matching parameter.
			if (id != InitField.iNumberOpt)
            {
                sqlWhere += "AND P.ID = {0}ID ";
				parameters.Add("ID", id);
			}

			if (name != InitField.iTextOpt)
            {
                sqlWhere += "AND P.NAME = {0}NAME ";
				parameters.Add("NAME", name);
			}

			// ORDER BY 1, 4 sorts by printer id and then by the PRINTERKEY column. Format comes
			// last so every {0} in the assembled conditions gets the provider prefix in one step.
			sql += sqlWhere.Length > 0 ? " WHERE " + sqlWhere.Substring(4) : string.Empty;

            sql += " ORDER BY 1, 4";

			sql = string.Format(sql, dbProvider.DBParameterPrefix());

			return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters);
		}

        /// <summary>
        /// Retorna a impressora do usuário passado, usando o nome da chave da impressora
        /// </summary>
        /// <param name="printerKey">Chave da Impressora (PrinterName)</param>
        /// <returns></returns>
        public virtual DataSet GetPrinterByPrinterKey(string printerKey)
        {
            string sql = String.Format(@"SELECT P.ID, P.NAME, P.DRIVERID, PK.PRINTERKEY, U.ID AS USERID, U.NAME AS USERNAME  FROM TBPRINTER P
                            LEFT JOIN TBPRINTERKEYS PK ON P.ID = PK.PRINTERID
                            LEFT JOIN TBUSER U ON U.ID = PK.USERID
                            WHERE LOWER(PK.PRINTERKEY) = {0}PRINTERKEY OR LOWER(U.NAME) = {0}USERKEY", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            // Both sides are lower-cased, so the match ignores case. The same value is compared
            // with stored printer keys and with user names, so a user's name also finds the
            // printer linked to that user. A null printerKey throws at ToLower.
            parameters.Add("PRINTERKEY", printerKey.ToLower());
            parameters.Add("USERKEY", printerKey.ToLower());

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Obtém a impressora relacionada ao UserId
        /// </summary>
        /// <param name="userId">Id do usuário</param>
        /// <returns></returns>
        public int GetPrinterKeyByUserId(int userId)
        {
            string sql = String.Format(@"SELECT PRINTERID FROM TBPRINTERKEYS WHERE USERID = {0}USERID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("USERID", userId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters);

            // Returns -1 when the user has no key row; when there are several rows, only the first
            // row's PRINTERID is used.
            int printerId = -1;
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                printerId = Convert.ToInt32(ds.Tables[0].Rows[0]["PRINTERID"]);
            }

            return printerId;
        }

        /// <summary>
        /// Retorna as impressoras do usuário passado, usando os nomes das chaves das impressoras 
        /// </summary>
        /// <param name="keys">Chaves de impressora (PrinterNames)</param>
        /// <returns></returns>
        public virtual DataSet GetPrintersByPrinterKeys(List<string> keys)
        {
            string prefix = dbProvider.DBParameterPrefix();
            // An empty list is replaced by a single empty string so the IN lists below are never
            // empty. Null keys become empty strings before lower-casing.
            List<string> values = keys.Count > 0 ? keys.Select(k => (k ?? string.Empty).ToLower()).ToList() : new List<string> { string.Empty };

            DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            // Each value is bound twice, as KEYi and as USERKEYi, so each IN list has its own
            // parameter names.
            for (int i = 0; i < values.Count; i++) parameters.Add("KEY" + i, values[i]);
            for (int i = 0; i < values.Count; i++) parameters.Add("USERKEY" + i, values[i]);

            // Example: keys "A" and null give values "a" and "", parameters KEY0, KEY1, USERKEY0
            // and USERKEY1, and whereKeys of prefix+KEY0 and prefix+KEY1 joined by a comma.
            string whereKeys = string.Join(",", values.Select((v, i) => prefix + "KEY" + i));
            string whereUsers = string.Join(",", values.Select((v, i) => prefix + "USERKEY" + i));

            string sql = @"SELECT P.ID, P.NAME, PK.PRINTERKEY, U.NAME AS USERNAME  FROM TBPRINTER P
                            LEFT JOIN TBPRINTERKEYS PK ON P.ID = PK.PRINTERID
                            LEFT JOIN TBUSER U ON U.ID = PK.USERID
                            WHERE LOWER(PK.PRINTERKEY) IN(" + whereKeys + ") OR LOWER(U.NAME) IN (" + whereUsers + ")";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Obtém os Id de usuários associados a outra impressora
        /// </summary>
        /// <param name="printerId">Id da Impressora</param>
        /// <returns></returns>
        public List<int> GetUserIdsRelatedsOnPrinterKey(int printerId)
        {
			// Lists the users linked to any printer other than printerId; key rows without a user
			// are skipped.
			string sql = String.Format(@"SELECT USERID FROM TBPRINTERKEYS WHERE PRINTERID <> {0}PRINTERID", dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
			parameters.Add("PRINTERID", printerId);

			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters);

            List<int> usersId = new List<int>();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (!row.IsNull("USERID")) usersId.Add(Convert.ToInt32(row["USERID"]));
                }
            }

            return usersId;
        }

        /// <summary>
        /// Insere a nova chave da impressora na tabela TBPRINTERKEYS
        /// </summary>
        /// <param name="printerId">Id da Impressora</param>
        /// <param name="userId">Id do usuário</param>
        public void InsertPrinterKeyByUserId(int printerId, int userId)
        {
            string sqlIns = String.Format(@"INSERT INTO TBPRINTERKEYS (PRINTERID, USERID, PRINTERKEY) VALUES ({0}PRINTERID, {0}USERID, {0}PRINTERKEY)", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("PRINTERID", printerId);
            // A userId of zero or less is stored as NULL. PRINTERKEY is always NULL here, so the
            // row ties the printer to a user rather than to a named key.
            parameters.Add("USERID", userId > 0 ? (object)userId : DBNull.Value);
			parameters.Add("PRINTERKEY", DBNull.Value);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqlIns, parameters, false);
        }

        /// <summary>
        /// Atualiza a chave da impressora somente para o usuário
        /// </summary>
        /// <param name="printerId">Id da Impressora</param>
        /// <param name="userId">Id do usuário</param>
        public void UpdatePrinterKeyByUserId(int printerId, int userId)
        {
            // Moves every key row of this user to printerId. If the user has no key row, nothing
            // changes and no row is created.
            string sqlUpd = String.Format(@"UPDATE TBPRINTERKEYS SET PRINTERID = {0}PRINTERID WHERE USERID = {0}USERID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("PRINTERID", printerId);
            parameters.Add("USERID", userId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqlUpd, parameters, false);
        }

        /// <summary>
        /// Atualiza a impressora
        /// </summary>
        /// <param name="objPrinter"></param>
        public void SetPrinter(PrinterVO objPrinter)
        {
            string sqlUpd = String.Format(@"UPDATE TBPRINTER SET NAME = {0}PRINTERNAME, DRIVERID = {0}DRIVERID WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
			DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
			parameters.Add("PRINTERNAME", objPrinter.name);
            // Here the driver comes from DriverId, not Driver.Id as in AddPrinter. Zero becomes
            // NULL, and any other value is bound as its string form.
            parameters.Add("DRIVERID", objPrinter.DriverId != 0 ? (object)objPrinter.DriverId.ToString() : DBNull.Value);
            parameters.Add("ID", objPrinter.id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sqlUpd, parameters, false);

            // The printer row is updated first, then its keys are replaced.
            SetPrinterKeys(objPrinter);
        }

        /// <summary>
        /// Atualiza os dados na tabela TBPRINTERKEYS
        /// </summary>
        /// <param name="printer"></param>
        public void SetPrinterKeys(PrinterVO printer)
        {
            // Keys are replaced wholesale: all rows for the printer are deleted, then PrinterKeys
            // is inserted again, so keys missing from the object are lost. Reversing the two calls
            // would delete the freshly inserted keys.
            DeletePrinterKeys(printer.id);
            InsertPrinterKeys(printer.id, printer.PrinterKeys);
        }

        /// <summary>
        /// Remove todas as chaves salvas pelo ID
        /// </summary>
        /// <param name="printerId"></param>
        public void DeletePrinterKeys(int printerId)
        {
            // Removes every key row of the printer, both named keys and user links.
            string sql = String.Format(@"DELETE FROM TBPRINTERKEYS WHERE PRINTERID = {0}PRINTERID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            parameters.Add("PRINTERID", printerId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters, false);
        }

		#endregion

        #endregion
    }
}
