/*
 * Stores logos as a name plus image bytes in TBLOGO and compresses the bytes on the way in.
 * SaveLogo compresses, and BuildLogoVO, which every read passes through, decompresses, so data
 * written any other way would fail to read. SaveLogo and DeleteLogo report success as "at least
 * one row affected". Logo usage is found by searching text inside TBNDDJOB's XML columns, not
 * through a foreign key.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public abstract class AbstractLogoDAO : AbstractDAOImpl, ILogoDAO
    {
        /// <summary>
        /// Chooses insert or update from the id: any Id below 1, such as 0 or -1, inserts a new
        /// row, and larger ids update. Returns false when no row was affected, for example an
        /// update of an id that is no longer in the table.
        /// </summary>
        public virtual bool SaveLogo(LogoVO logo)
        {
            if (logo.Id < 1)
            {
                string query = "INSERT INTO TBLOGO(NAME, DATA) VALUES({0}NAME,{0}DATA)";
                query = string.Format(query, dbProvider.DBParameterPrefix());

                var parameters = new DataBaseParameters();
                parameters.Add(dbProvider.CreateParameter("NAME", logo.Name, ParameterDirection.Input, DbType.String));
                // Compressed before storing; BuildLogoVO undoes this with Compression.DeCompress.
                parameters.Add(dbProvider.CreateParameter("DATA", Compression.Compress(logo.Data), ParameterDirection.Input, DbType.Binary));

                return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false) > 0 ? true : false;
            }

            string updateQuery = "UPDATE TBLOGO SET NAME = {0}NAME, DATA = {0}DATA WHERE ID = {0}ID";
            updateQuery = string.Format(updateQuery, dbProvider.DBParameterPrefix());

            var updateParameters = new DataBaseParameters();
            updateParameters.Add(dbProvider.CreateParameter("NAME", logo.Name, ParameterDirection.Input, DbType.String));
            updateParameters.Add(dbProvider.CreateParameter("DATA", Compression.Compress(logo.Data), ParameterDirection.Input, DbType.Binary));
            updateParameters.Add(dbProvider.CreateParameter("ID", logo.Id, ParameterDirection.Input, DbType.Int64));

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, updateQuery, updateParameters, false) > 0 ? true : false;
        }

        /// <summary>
        /// Returns false when no row had the id.
        /// </summary>
        public bool DeleteLogo(long id)
        {
            var query = "DELETE FROM TBLOGO WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("ID", id);

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false) > 0 ? true : false;
        }

        /// <summary>
        /// Selects every column, but BuildLogoVO reads only ID, NAME and DATA.
        /// </summary>
        public IEnumerable<LogoVO> GetLogos()
        {
            var logos = new List<LogoVO>();

            var query = "SELECT * FROM TBLOGO";
            var dt = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            foreach (DataRow row in dt.Tables?[0]?.Rows)
            {
                logos.Add(BuildLogoVO(row));
            }

            return logos;
        }

        public LogoVO GetLogoById(long id)
        {
            var query = "SELECT * FROM TBLOGO WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("ID", id);

            var dt = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // An id with no row returns null.
            if (dt.Tables?[0]?.Rows?.Count == 0) return null;

            return BuildLogoVO(dt.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Matches by substring, not equality: "Header" also finds "PageHeader". When several rows
        /// match, only the first row is returned, and the query has no ORDER BY to fix which one
        /// that is.
        /// </summary>
        public virtual LogoVO GetLogoByName(string name)
        {
            var query = "SELECT * FROM TBLOGO WHERE NAME LIKE '%' + {0}NAME + '%'";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("NAME", name);

            var dt = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            if (dt.Tables?[0]?.Rows?.Count == 0) return null;

            return BuildLogoVO(dt.Tables[0].Rows[0]);
        }

        protected virtual LogoVO BuildLogoVO(DataRow dataRow)
        {
            var logo = new LogoVO();
            logo.Id = Convert.ToInt64(dataRow["ID"]);
            logo.Name = Convert.ToString(dataRow["NAME"]);
            // The cast expects DATA to come back as a byte array holding compressed content.
            logo.Data = Compression.DeCompress((byte[])dataRow["DATA"]);

            return logo;
        }

        /// <summary>
        /// A logo counts as used when any job's CONFIGXML or ENTRYXML contains the exact element
        /// text. Id 7 searches for "&lt;LogoId&gt;7&lt;/LogoId&gt;", so a job that refers to logo
        /// 17 does not block deleting logo 7.
        /// </summary>
        public bool CanDeleteLogo(long id)
        {
            var query = $"SELECT COUNT(ID) FROM TBNDDJOB WHERE CONFIGXML LIKE '%<LogoId>{id}</LogoId>%' OR ENTRYXML LIKE '%<LogoId>{id}</LogoId>%' ";
            var result = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query));

            return result == 0;
        }

        public virtual bool ExistsLogoWithSameName(string name)
        {
            // True only when a logo name equals the value exactly.
            var query = "SELECT COUNT(ID) FROM TBLOGO WHERE NAME = {0}NAME ";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("NAME", name);

            var result = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters));

            // Because the comparison is exact, this check can differ from GetLogoByName, which
            // matches substrings.
            return result > 0;
        }
    }
}
