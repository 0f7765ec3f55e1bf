/*
 * Supplies the Informix SQL for user lookups on top of AbstractUserDAOImpl, which provides the
 * connection, transaction, provider and row mapping used here. Each query marks parameter names
 * with {0}, is formatted with DBParameterPrefix, then runs through DataBaseHelper with a
 * DataBaseParameters set. Users and groups are both read from TBUSER, and both name lookups
 * compare lowercase names. Cold profiles and monitor jobs are assembled from joins over the
 * permission tables.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.DAO.Core;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxUserDAOImpl : AbstractUserDAOImpl
    {
        /// <summary>
        /// Counts TBUSER rows with KIND = 0, narrowed to names containing userName when one is
        /// given.
        /// </summary>
        public override int FindAllUserCount(string userName, int page, int pageSize)
        {
            string cmdText = @"SELECT COUNT(ID) FROM TBUSER WHERE KIND = 0 {0}";
            string condition = string.Empty;
            DataBaseParameters parameters = new DataBaseParameters();
            // The first test alone decides: a whitespace-only name is not empty, so it still adds
            // the LIKE filter.
            if (!string.IsNullOrEmpty(userName) || !string.IsNullOrWhiteSpace(userName))
            {
                // Apostrophes are stripped before the value is wrapped in % wildcards, so "o'neil"
                // searches for "%oneil%".
                userName = userName.Replace("'", "");
                condition = " AND NAME LIKE {0}NAME ";
                parameters.Add("NAME", "%" + userName + "%");
            }
            // Two passes are needed: the inner Format puts the condition into the query, and the
            // outer Format then fills the condition's own {0} with the parameter prefix. With no
            // name, the inner pass inserts an empty string and the outer one has nothing left to
            // replace.
            string cmd_text = string.Format(string.Format(cmdText, condition), dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmd_text, parameters);

            // COUNT yields one row, so the first cell is read without checking for rows.
            int result = Convert.ToInt32(ds.Tables[0].Rows[0][0]);

            return result;
        }

        /// <summary>
        /// Lists the cold connections the user holds permissions on, each with its optional profile
        /// and the connection's metadata file.
        /// </summary>
        public override List<UserColdProfileDTO> FindUserColdProfiles(int userID)
        {
            List<UserColdProfileDTO> coldProfiles = new List<UserColdProfileDTO>();
            string cmd_text = @"SELECT DISTINCT CP.COLDCONNECTIONID, CONN.NAME COLDNAME, CP.PROFILEID, PROF.NAME PROFILENAME FROM TBCOLDPERMISSION CP
                            INNER JOIN TBCONNECTION CONN ON CP.COLDCONNECTIONID = CONN.ID
                            LEFT JOIN TBUSER PROF ON CP.PROFILEID = PROF.ID
                            WHERE USERID = {0}USERID ";
            cmd_text = string.Format(cmd_text, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("USERID", userID);

            DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmd_text, parameters);

            // No table or no rows returns the empty list created above rather than null.
            if (result.Tables.Count == 0 || result.Tables[0].Rows.Count == 0) return coldProfiles;

            foreach (DataRow row in result.Tables[0].Rows)
            {
                long? profileId = null;
                string profileName = null;
                long coldId = Convert.ToInt64(row["COLDCONNECTIONID"]);
                string coldName = Convert.ToString(row["COLDNAME"]);
                // A second query per row loads the metadata file; coldId is a long read from the
                // row and is placed in the text as a literal rather than a parameter.
                string metadata_sql = $"SELECT METADATAFILE FROM TBCOLDCONNECTION WHERE ID = {coldId}";
                string metadataXML = Convert.ToString(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, metadata_sql));
                // PROFILEID comes from the permission row, not from the LEFT JOIN, so a DBNull
                // becomes an empty string here and leaves profileId and profileName null; if it is
                // set but matches no TBUSER row, Convert.ToString turns the null PROFILENAME into
                // an empty string.
                var temp = row["PROFILEID"].ToString();
                if (!string.IsNullOrWhiteSpace(temp))
                {
                    profileId = Convert.ToInt64(temp);
                    profileName = Convert.ToString(row["PROFILENAME"]);
                }
                var coldProfile = new UserColdProfileDTO(userID, coldId, coldName, profileId, profileName, metadataXML, false, false);
                coldProfiles.Add(coldProfile);
            }

            return coldProfiles;
        }

        /// <summary>
        /// Matches case-insensitively by lowering both sides and maps only the first matching row,
        /// returning null when nothing matches. A null name throws at ToLower before any query
        /// runs.
        /// </summary>
        public override UserComponent FindByName(string name)
        {
            string cmd_text = "SELECT ID, \"NAME\", KIND, \"PASSWORD\", ISADMIN, CHANGEPWD, TABMONITOR, CONFIGXML, ISMASTER, DEPARTMENTID, EMAIL FROM TBUSER WHERE LOWER(NAME) = {0}NAME";
            cmd_text = string.Format(cmd_text, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("NAME", name.ToLower());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmd_text, parameters);

            if (ds.Tables[0].Rows.Count == 0)
                return null;

            return MountUser(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Same lookup as FindByName without the EMAIL column; the result of MountUser is cast to
        /// UserGroupVO, which throws InvalidCastException if that row maps to another type.
        /// </summary>
        public override UserGroupVO FindGroupByName(string name)
        {
            string cmd_text = "SELECT ID, \"NAME\", KIND, \"PASSWORD\", ISADMIN, CHANGEPWD, TABMONITOR, CONFIGXML, ISMASTER, DEPARTMENTID FROM TBUSER WHERE LOWER(NAME) = {0}NAME";
            cmd_text = string.Format(cmd_text, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("NAME", name.ToLower());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmd_text, parameters);

            if (ds.Tables[0].Rows.Count == 0)
                return null;

            UserGroupVO ur = (UserGroupVO)MountUser(ds.Tables[0].Rows[0]);

            return ur;
        }

        /// <summary>
        /// Returns the jobs the user may monitor: the inner DISTINCT query picks jobs from the
        /// user's own non-denied permissions, widened by group conditions when the user belongs to
        /// any group, and the outer join back to TBNDDJOB adds POWERBICONFIG. Rows are ordered by
        /// job name, then profile id descending, and RemoveDuplicatedJobs is applied to the DataSet
        /// before it is returned.
        /// </summary>
        public override DataSet FindUserMonitorJobs(int userID)
        {
            var groups = FindUserGroups(userID);
            bool hasGroups = groups.Count > 0;

            System.Text.StringBuilder sb;
            DataBaseParameters parameters = new DataBaseParameters();

            sb = new System.Text.StringBuilder(@"SELECT 
                                                    D.ID, 
                                                    D.NAME, 
                                                    D.KIND, 
                                                    D.THREADID, 
                                                    D.EVENTEXECUTORID, 
                                                    D.INPUTCONNECTIONID, 
                                                    D.OUTPUTID, 
                                                    D.SORTER, 
                                                    D.PROFILEID, 
                                                    D.CERTNAME, 
                                                    JOB.POWERBICONFIG
                                                 FROM (
                                                        SELECT DISTINCT 
                                                            J.ID, 
                                                            JOBNAME AS NAME, 
                                                            J.KIND, 
                                                            THREADID, 
                                                            EVENTEXECUTORID, 
                                                            INPUTCONNECTIONID, 
                                                            OUTPUTID, 
                                                            1 AS SORTER, 
                                                            PROFILEID, 
                                                            CERTNAME
                                                        FROM TBMONITORPERMISSION
                                                        INNER JOIN TBNDDJOB J ON TBMONITORPERMISSION.NDDJOBID = J.ID
                                                        LEFT OUTER JOIN TBNDDLINKCOMPONENT C ON J.NDDLINKCOMPONENTID = C.ID
                                                        WHERE (USERID = {0}USERID AND DENIED = 0)");


            if (hasGroups)
            {
                // Called before the closing parenthesis, so its conditions land inside the
                // subquery; it gets userID and the same parameter set the outer query uses.
                AppendGroupConditions(sb, parameters, groups, userID);
                sb.Append(") D INNER JOIN TBNDDJOB JOB ON D.ID = JOB.ID");
                sb.Append(" ORDER BY JOBNAME ASC, PROFILEID DESC");
                // Both branches finish the same way; USERID is added after any group parameters.
                parameters.Add("USERID", userID);
            }
            else
            {
                sb.Append(") D INNER JOIN TBNDDJOB JOB ON D.ID = JOB.ID");
                sb.Append(" ORDER BY JOBNAME ASC, PROFILEID DESC");
                parameters.Add("USERID", userID);
            }

            // The prefix is applied once the whole text is built, so every {0} in it, appended
            // parts included, gets the same prefix.
            string cmd_text = string.Format(sb.ToString(), dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmd_text, parameters);
            RemoveDuplicatedJobs(ds);
            return ds;
        }
    }
}
