using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Logo;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Logo DAO: the shared SQL of AbstractLogoDAO runs as it stands, except the name
    /// search, whose '%' + name + '%' is SQL Server's concatenation (MySQL adds the operands as numbers): the same
    /// containment test with CONCAT.
    /// </summary>
    public class MySqlLogoDAOImpl : AbstractLogoDAO
    {
        public override LogoVO GetLogoByName(string name)
        {
            var parameters = new DataBaseParameters();
            parameters.Add("NAME", name);
            var dt = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                string.Format("SELECT * FROM TBLOGO WHERE NAME LIKE CONCAT('%', {0}NAME, '%')", dbProvider.DBParameterPrefix()), parameters);
            return dt.Tables[0].Rows.Count == 0 ? null : BuildLogoVO(dt.Tables[0].Rows[0]);
        }

        public override bool ExistsLogoWithSameName(string name)
        {
            var parameters = new DataBaseParameters();
            parameters.Add("NAME", name);
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,
                string.Format("SELECT COUNT(ID) FROM TBLOGO WHERE NAME = {0}NAME", dbProvider.DBParameterPrefix()), parameters)) > 0;
        }
    }
}
