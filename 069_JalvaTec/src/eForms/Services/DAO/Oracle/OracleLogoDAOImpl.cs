/*
 * Looks up TBLOGO rows by name, once as an exact-match count and once as a partial match returning
 * a VO.
 */
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Logo;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleLogoDAOImpl : AbstractLogoDAO
    {
        public override bool ExistsLogoWithSameName(string name)
        {
            // Matches only a logo whose name equals the given text exactly.
            string sql = @"SELECT COUNT(ID) FROM TBLOGO WHERE NAME = {0}NAME ";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("NAME", name);
            // Any count above zero means the name is taken.
            return System.Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters)) > 0;
        }

        public override LogoVO GetLogoByName(string name)
        {
            // The LIKE pattern wraps the name in %, so any name containing the text matches, and %
            // or _ inside the text act as wildcards. With no ORDER BY, which of several matches
            // gets returned is not fixed.
            string sql = "SELECT * FROM TBLOGO WHERE NAME LIKE '%' || {0}NAME || '%'";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("NAME", name);
            DataSet ret = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            // No match gives null instead of a VO.
            if (ret.Tables?[0]?.Rows?.Count == 0) return null;
            return BuildLogoVO(ret.Tables[0].Rows[0]);
        }
    }
}
