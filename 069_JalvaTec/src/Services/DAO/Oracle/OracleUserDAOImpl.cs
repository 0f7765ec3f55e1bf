/*
 * Reads a user's cold-connection profiles and monitor job permissions from Oracle through the
 * inherited connection, transaction and provider. Query text holds a {0} slot that is formatted
 * with the provider's parameter prefix before execution, so named parameters such as USERID line
 * up with what is added to DataBaseParameters. The cold-profile lookup maps each row to a DTO. The
 * first monitor-job lookup may add group conditions before closing its subquery. The second
 * monitor-job lookup pages through a list of job IDs, merging results into one DataSet and then
 * removing rows that carry a profile.
 */
using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.User;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalvaTec.Services.DAO.Oracle
{
    /// <summary>
    /// Oracle-specific query text over the shared data access members of AbstractUserDAOImpl.
    /// </summary>
    public class OracleUserDAOImpl : AbstractUserDAOImpl
    {
        /// <summary>
        /// Returns one DTO per distinct connection and profile pair granted to the user; an empty
        /// list is returned when nothing matches.
        /// </summary>
        public override List<UserColdProfileDTO> FindUserColdProfiles(int userID)
        {
            var result = new List<UserColdProfileDTO>();

            string sqlQuery = @"SELECT PERMISSIONS.COLDCONNECTIONID, PERMISSIONS.COLDNAME, PERMISSIONS.PROFILEID, PERMISSIONS.PROFILENAME, COLD.METADATAFILE
                            FROM
                              (SELECT DISTINCT CP.COLDCONNECTIONID, CONN.NAME COLDNAME, CP.PROFILEID, PROF.NAME PROFILENAME FROM TBCOLDPERMISSION CP
	                               INNER JOIN TBCONNECTION CONN ON CP.COLDCONNECTIONID = CONN.ID
	                               LEFT JOIN TBUSER PROF ON CP.PROFILEID = PROF.ID
	                               WHERE USERID = {0}USERID 
                               ) PERMISSIONS
                            JOIN TBCOLDCONNECTION COLD ON PERMISSIONS.COLDCONNECTIONID = COLD.ID ";

            // SQL Initial configuration.
            sqlQuery = string.Format(sqlQuery, dbProvider.DBParameterPrefix());

            // Creating Parameters
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("USERID", userID);

            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, parameters);

            // Guards against a result with no table as well as an empty one, so the loop below can
            // index Tables[0] directly.
            if (data.Tables.Count == 0 || data.Tables[0].Rows.Count == 0) return result;

            foreach (DataRow row in data.Tables[0].Rows)
            {
                long? profileId = null;
                string profileName = null;

                long coldId = Convert.ToInt64(row["COLDCONNECTIONID"]);
                string coldName = Convert.ToString(row["COLDNAME"]);
                // A NULL PROFILEID from the LEFT JOIN reads as DBNull, whose ToString is empty, so
                // the profile fields stay null for such rows.
                string profileIdString = row["PROFILEID"].ToString();

                // A NULL METADATAFILE likewise becomes an empty string rather than null.
                string metadataFile = row["METADATAFILE"].ToString();

                // PROFILENAME is only read when a profile ID is present, so a permission without a
                // profile yields null for both ID and name.
                if (!string.IsNullOrWhiteSpace(profileIdString))
                {
                    profileId = Convert.ToInt64(profileIdString);
                    profileName = Convert.ToString(row["PROFILENAME"]);
                }

                UserColdProfileDTO userColdDTO = new UserColdProfileDTO(userID, coldId, coldName, profileId, profileName, metadataFile, false, false);
                result.Add(userColdDTO);
            }

            return result;
        }

        /// <summary>
        /// Builds the user's permitted, non-denied monitor jobs, optionally widened by group
        /// conditions, and returns the raw DataSet.
        /// </summary>
        public override DataSet FindUserMonitorJobs(int userID)
        {
            // Groups are loaded first because their presence decides whether extra conditions are
            // appended inside the inner subquery.
            List<JalvaTec.Services.Business.User.UserGroupVO> groupList = FindUserGroups(userID);

            bool hasGroups = groupList.Count > 0;

            StringBuilder sqlQuery;
            DataBaseParameters parameters = new DataBaseParameters();

                // The inner query ends with an open WHERE clause and no closing parenthesis; each
                // branch below closes the subquery before joining back to TBNDDJOB for the
                // configuration columns.
                sqlQuery = new StringBuilder ( @"SELECT 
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
                                                    JOB.POWERBICONFIG, 
                                                    JOB.CONFIGXML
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
                // Called before the closing parenthesis is appended, so whatever it adds becomes
                // part of the inner subquery rather than the outer join.
                AppendGroupConditions(sqlQuery, parameters, groupList, userID);

                sqlQuery.Append(@") D INNER JOIN TBNDDJOB JOB ON D.ID = JOB.ID");
                sqlQuery.Append(@" ORDER BY JOBNAME ASC, PROFILEID DESC");

                // USERID is added in both branches because the {0}USERID placeholder is present in
                // the base text either way.
                parameters.Add("USERID", userID);
            }
            else
            {

                sqlQuery.Append(@") D INNER JOIN TBNDDJOB JOB ON D.ID = JOB.ID");
                sqlQuery.Append(@" ORDER BY JOBNAME ASC, PROFILEID DESC");

                parameters.Add("USERID", userID);
            }

            // Formatting happens after all appends, so any {0} slot added by the group conditions
            // is filled in the same pass.
            string sqlExec = string.Format(sqlQuery.ToString(), dbProvider.DBParameterPrefix());

            DataSet jobData = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlExec, parameters);

            // IMPORTANT : PRESERVE THIS FUNCTION CALL HERE. DO NOT REMOVE.
            RemoveDuplicatedJobs(jobData);

            return jobData;
        }

        /**
         * Metodo que recupera os trabalhos monitor por uma lista de IDs
         */
        public override DataSet FindUserMonitorJobs(List<int> jobIdList)
        {
            // Collects rows to delete after all pages are read, since removing rows while
            // enumerating the table would throw.
            List<System.Data.DataRow> MonitorJobsWithProfile = new List<System.Data.DataRow>();
            System.Data.DataSet resultData = null;

            int start = 0;
            // IDs are sent in batches of 50; for 120 IDs the loop runs with starts 0, 50 and 100,
            // taking 50, 50 and 20 IDs.
            int pageSize = 50;
            var pagedIds = jobIdList.Skip(start).Take(pageSize);

            // An empty ID list never enters the loop, leaving resultData null, which is then
            // returned as is.
            while (pagedIds.Any())
            {

                // The integer IDs are inlined as a comma list such as 3,7,12, so this query
                // carries no DataBaseParameters.
                string idList = string.Join(",", pagedIds);
                string sqlQuery = @"
                            SELECT 
                                Q.ID, 
                                Q.NAME, 
                                Q.KIND, 
                                Q.THREADID, 
                                Q.EVENTEXECUTORID, 
                                Q.INPUTCONNECTIONID, 
                                Q.OUTPUTID, 
                                Q.PROFILEID, 
                                Q.SORTER, 
                                Q.CERTNAME, 
                                J.POWERBICONFIG,
                                J.CONFIGXML 
                            FROM (
                                SELECT DISTINCT 
                                    J.ID, 
                                    J.JOBNAME AS NAME, 
                                    J.KIND, 
                                    THREADID, 
                                    EVENTEXECUTORID, 
                                    INPUTCONNECTIONID, 
                                    OUTPUTID, 
                                    PROFILEID, 
                                    1 AS SORTER,
                                    CERTNAME 
                                FROM TBMONITORPERMISSION P
                                INNER JOIN TBNDDJOB J 
                                    ON P.NDDJOBID = J.ID
                                LEFT OUTER JOIN TBNDDLINKCOMPONENT C 
                                    ON J.NDDLINKCOMPONENTID = C.ID
                                WHERE J.ID IN (" + idList + @") 
                                  AND P.DENIED = 0
                            ) Q
                            INNER JOIN TBNDDJOB J 
                                ON J.ID = Q.ID
                            ORDER BY Q.NAME ASC";
                                
                DataSet jobData = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery);


                // The first page's DataSet becomes the accumulator; later pages are merged into
                // it.
                if (resultData == null)
                {
                    resultData = jobData;
                }
                else
                {
                    resultData.Merge(jobData);
                }
                // Scans the whole accumulated table on every page, so rows from earlier pages are
                // seen again; the Contains check keeps each row listed once.
                foreach (System.Data.DataRow row in resultData.Tables[0].Rows)
                {
                    Int64 jobId = Convert.ToInt64(row["ID"]);
                    // A NULL or blank PROFILEID counts as 0, so such jobs are kept.
                    Int64 profileId = !string.IsNullOrWhiteSpace(Convert.ToString(row["PROFILEID"])) ? Convert.ToInt64(row["PROFILEID"]) : 0;
                    if (profileId > 0)
                    {
                        // Picks the first row in the accumulated table with the same job ID, which
                        // is the one marked for removal.
                        DataRow rowToAdd = resultData.Tables[0].AsEnumerable().FirstOrDefault(r => Convert.ToInt64(r.Field<object>("ID")) == jobId);
                        if (!MonitorJobsWithProfile.Contains(rowToAdd))
                            MonitorJobsWithProfile.Add(rowToAdd);

                    }
                }

                start += pageSize;
                pagedIds = jobIdList.Skip(start).Take(pageSize);
            }
            // Removal runs once after every page has been merged.
            foreach (System.Data.DataRow row in MonitorJobsWithProfile)
            {
                resultData.Tables[0].Rows.Remove(row);
            }
            return resultData;
        }

    }
}
