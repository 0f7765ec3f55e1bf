using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataBaseHelper = JalvaTec.Core.DAL.DataBaseHelper;

namespace JalvaTec.eForms.Services.DAO.Core {

    public class AbstractAuthenticationDAOImpl : AbstractDAOImpl, IAuthenticationDAO {
        public void InsertAuthentication(AuthenticationVO authentication) {
            var sqlInsert = "INSERT INTO TBAUTHORGANIZATION (NAME, KIND, AUTHENTICATIONURL, ADDOMAIN) VALUES({0}NAME, {0}KIND, {0}AUTHENTICATIONURL, {0}ADDOMAIN)";
            // {0} becomes the provider's parameter prefix, so one SQL text serves every provider.
            sqlInsert = string.Format(sqlInsert, dbProvider.DBParameterPrefix());

            var dbParameters = new DataBaseParameters();
            dbParameters.Add("NAME", authentication.Name);
            // KIND is stored as the number GetHashCode gives for the enum, and
            // FillAuthenticationVO casts it back through Int16, so the two conversions must stay
            // in step and the values must fit a short.
            dbParameters.Add("KIND", authentication.Kind.GetHashCode());
            dbParameters.Add("AUTHENTICATIONURL", authentication.AuthenticationUrl);
            dbParameters.Add("ADDOMAIN", authentication.AdDomain);            

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlInsert, dbParameters);
            // The id is read on the same connection and transaction straight after the insert so
            // that it belongs to this row; keep other statements out of between.
            authentication.Id = dbProvider.GetIdentity("TBAUTHORGANIZATION", this.dbConnection, this.dbTransaction);
        }

        public void UpdateAuthentication(AuthenticationVO authentication) {
            var sqlUpdate = "UPDATE TBAUTHORGANIZATION SET NAME = {0}NAME, KIND = {0}KIND, AUTHENTICATIONURL = {0}AUTHENTICATIONURL, ADDOMAIN = {0}ADDOMAIN WHERE ID = {0}ID";
            sqlUpdate = string.Format(sqlUpdate, this.dbProvider.DBParameterPrefix());

            var dbParameters = new DataBaseParameters();
            dbParameters.Add("NAME", authentication.Name);
            dbParameters.Add("KIND", authentication.Kind.GetHashCode());
            dbParameters.Add("AUTHENTICATIONURL", authentication.AuthenticationUrl);
            dbParameters.Add("ADDOMAIN", authentication.AdDomain);
            dbParameters.Add("ID", authentication.Id);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sqlUpdate, dbParameters);
        }

        public void DeleteAuthentication(long id) {
            var sqlDelete = "DELETE FROM TBAUTHORGANIZATION WHERE ID = " + id;
            DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sqlDelete);
        }

        public List<AuthenticationVO> FindAllAuthentication() {
            var sqlSelect = "SELECT * FROM TBAUTHORGANIZATION";
            var ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sqlSelect);

            // No rows gives an empty list, never null.
            if (ds.Tables[0].Rows.Count == 0)
                return new List<AuthenticationVO>();

            return ds.Tables[0].Rows.Cast<DataRow>().Select(row => FillAuthenticationVO(row)).ToList();
        }

        public AuthenticationVO FindAuthenticationById(long id)
        {
            var sqlSelect = "SELECT * FROM TBAUTHORGANIZATION WHERE ID = " + id;
            var ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sqlSelect);

            // No matching id gives null rather than an exception.
            if (ds.Tables[0].Rows.Count == 0)
                return null;

            return FillAuthenticationVO(ds.Tables[0].Rows[0]);
        }

        public bool AuthenticationNameExists(string name)
        {
            var sqlSelect = "SELECT COUNT(ID) FROM TBAUTHORGANIZATION WHERE UPPER(NAME) = {0}NAME";

            DataBaseParameters dbparams = new DataBaseParameters(this.dbProvider);
            // Both sides are uppercased, so "Corp" and "CORP" count as the same name. A null name
            // throws here before any query runs.
            dbparams.Add("NAME", name.ToUpper());            

            sqlSelect = string.Format(sqlSelect, this.dbProvider.DBParameterPrefix());

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sqlSelect, dbparams));
            return (count > 0);
        }

        public bool AuthenticationDomainExists(string domain)
        {
            var sqlSelect = "SELECT COUNT(ID) FROM TBAUTHORGANIZATION WHERE UPPER(ADDOMAIN) = {0}ADDOMAIN";

            DataBaseParameters dbparams = new DataBaseParameters(this.dbProvider);
            // Uppercased like the name check, so domains also match regardless of case. A null
            // domain throws here.
            dbparams.Add("ADDOMAIN", domain.ToUpper());

            sqlSelect = string.Format(sqlSelect, this.dbProvider.DBParameterPrefix());

            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, sqlSelect, dbparams));
            return (count > 0);
        }

        /// <summary>
        /// Expects the columns ID, NAME, KIND, AUTHENTICATIONURL and ADDOMAIN in the row.
        /// </summary>
        private AuthenticationVO FillAuthenticationVO(DataRow row) {
            var authentication = new AuthenticationVO();
            
            authentication.Id = Convert.ToInt64(row["ID"]);
            authentication.Name = Convert.ToString(row["NAME"]);
            authentication.Kind = (AuthenticationKind)Convert.ToInt16(row["KIND"]);            
            authentication.AuthenticationUrl = (row["AUTHENTICATIONURL"] != null) ? Convert.ToString(row["AUTHENTICATIONURL"]) : null;
            authentication.AdDomain = Convert.ToString(row["ADDOMAIN"]);

            return authentication;
        }
    }
}
