/*
 * Stores and looks up rows in TBLOGO. SaveLogo inserts when Id is below 1 and otherwise updates
 * the row with that Id, compressing Data with Compression.Compress in both paths. GetLogoByName
 * does a containment LIKE search and returns the first row found, or null. ExistsLogoWithSameName
 * counts exact name matches instead. All calls use the inherited dbConnection and dbTransaction.
 */
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Core.DAL;
using System;
using System.Data;
using System.Data.Common;
using JalvaTec.License.Util;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxLogoDAOImpl : AbstractLogoDAO
    {
        public override bool SaveLogo(LogoVO logo)
        {
            try
            {
                // An Id of 0 or below marks an unsaved logo: Id 0 inserts a new row, while Id 7
                // updates row 7.
                if (logo.Id < 1)
                {
                    DataBaseParameters paramsQuery = new DataBaseParameters();
                    paramsQuery.Add(dbProvider.CreateParameter("@NAME", logo.Name, ParameterDirection.Input, DbType.String));
                    // The stored DATA is the compressed bytes, not logo.Data as given.
                    paramsQuery.Add(dbProvider.CreateParameter("@DATA", Compression.Compress(logo.Data), ParameterDirection.Input, DbType.Binary));

                    string sqlInsert = "INSERT INTO TBLOGO(NAME, DATA) VALUES(@NAME, @DATA)";

                    // The generated id is not read back, so logo.Id keeps its old value after an
                    // insert.
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlInsert, paramsQuery, false);
                }
                else
                {
                    string sqlUpate = "UPDATE TBLOGO SET NAME = @NAME, DATA = @DATA WHERE ID = @ID";
                    sqlUpate = string.Format(sqlUpate, dbProvider.DBParameterPrefix());

                    DataBaseParameters paramsQuery = new DataBaseParameters();
                    paramsQuery.Add(dbProvider.CreateParameter("@NAME", logo.Name, ParameterDirection.Input, DbType.String));
                    paramsQuery.Add(dbProvider.CreateParameter("@DATA", Compression.Compress(logo.Data), ParameterDirection.Input, DbType.Binary));
                    paramsQuery.Add(dbProvider.CreateParameter("@ID", logo.Id, ParameterDirection.Input, DbType.Int64));

                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlUpate, paramsQuery, false);
                }
            }
            catch(Exception)
            {
                // The exception is rethrown unchanged, so true is returned only when the statement
                // ran without error.
                throw;
            }
            return true;
        }

        public override LogoVO GetLogoByName(string name)
        {
            string sqlQuery = string.Format("SELECT * FROM TBLOGO WHERE NAME LIKE {0}NAME", dbProvider.DBParameterPrefix());

            DataBaseParameters paramsQuery = new DataBaseParameters();
            // The % wrapping makes this a containment search: a stored "ABC" matches a search for
            // "B". When several rows match, only the first returned row is used.
            paramsQuery.Add("NAME", "%" + name + "%");

            DataSet dsLogos = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery);
            // An empty result table yields null instead of a LogoVO.
            if (dsLogos.Tables?[0]?.Rows?.Count == 0)
                return null;
            return BuildLogoVO(dsLogos.Tables[0].Rows[0]);
        }

        public override bool ExistsLogoWithSameName(string name)
        {
            //O Select retorna quatidade de logos que possui o mesmo nome , caso a quantidade seja maior que 0 significa que já possui um logo com o mesmo nome.
            string sqlQuery = string.Format("SELECT COUNT(ID) FROM TBLOGO WHERE NAME = {0}NAME ", dbProvider.DBParameterPrefix());

            DataBaseParameters paramsQuery = new DataBaseParameters();
            // This is an exact match, not a containment one: an existing "ABC" does not count as a
            // match for "B".
            paramsQuery.Add("NAME", name);

            // Any count above zero means the exact name is already taken.
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery)) > 0;
        }
    }
}
