/*
 * Creates the TBMDFECONTROL table in SQL Server when it is missing, first checking for it with an
 * INFORMATION_SCHEMA count. Both methods catch every exception and report it as false, so callers
 * only ever see a boolean.
 */
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Core.DAL;
using System.Data;
using JalvaTec.eForms.VO.MDFeControl;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLMDFeControlDAOImpl : AbstractMDFeControlDAOImpl
    {
		#region Public Methods

		/// <summary>
		/// Cria a estrutura da tabela TBMDFECONTROL
		/// </summary>
		/// <returns>True se criou a estrutura, False se não</returns>
		public override bool CreateDatabaseStructure()
		{
			try
			{
				// If the existence check itself fails, it also returns false and the CREATE is
				// attempted. Should the table already exist, that CREATE throws and the method
				// ends in false.
				if (!DatabaseStructureExists())
				{
					// The clustered primary key is on the identity ID. Both the table and its key
					// are placed in the eFormsData filegroup, so that filegroup must exist for the
					// CREATE to succeed.
					string sql = @"CREATE TABLE [TBMDFECONTROL](
                                        [ID] [bigint] IDENTITY(1, 1) NOT NULL,
                                        [LOGDOCID] [bigint] NOT NULL,
                                        [EMISSIONDATE] [datetime] NOT NULL,
										[CNPJEMIT] [bigint] NOT NULL,
                                        [TPEMIT] [tinyint] NOT NULL,
                                        [UFORIG] [varchar](2) NOT NULL,
                                        [UFDEST] [varchar](2) NOT NULL,
                                        [PLATENUMBER] [varchar](7) NOT NULL,
                                        [TOTALROUTES] [smallint] NOT NULL,
                                        CONSTRAINT [PK_TBMDFECONTROL] PRIMARY KEY CLUSTERED
                                        (
                                            [ID] ASC
                                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [eFormsData]
                                        ) ON [eFormsData]";

					DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
				}

				// Returns true both when the table was just created and when it already existed.
				return true;
			}
			catch
			{
				// Any exception, whether from the check or from the CREATE, becomes false without
				// being rethrown or logged.
				return false;
			}
		}

		/// <summary>
		///  Verifica se a tabela TBMDFECONTROL existe
		/// </summary>
		/// <returns>True - se existir, False - se não</returns>
		public override bool DatabaseStructureExists()
		{
			try
			{
				// Compares the upper-cased table name and does not filter by schema, so a
				// TBMDFECONTROL in any schema counts.
				string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE UPPER(TABLE_NAME) = 'TBMDFECONTROL'";

				DataSet ret = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);

				// Reads the single count cell. It returns false when there is no result table,
				// when the cell does not parse, or when the count is 0; a count of 1 gives true.
				return ret != null && ret.Tables.Count > 0 && int.TryParse(ret.Tables[0].Rows[0][0].ToString(), out int count) && count > 0;
			}
			catch
			{
				return false;
			}
		}

		#endregion
	}
}
