/*
 * Reads job rows from TBNDDJOB and turns them into light SimpleJobVO objects, or into full
 * TorrelioJobVO objects through FillTORRELIOJob, and also looks up a user's groups and monitor
 * permissions. Every query runs through DataBaseHelper.ExecuteDataSet on the shared dbConnection,
 * most also on dbTransaction, and reads only the first table of the returned DataSet. The
 * permission path chains GetAllUserGroups, then GetAllJobsPermissioneds, then uIO.ConcatJobIdIn,
 * then a job select by ID. The two migration finders filter by KIND and fill each job's link
 * component through a service taken from ConnectorServiceFactory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eForms.Services.Business.Tool;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, IDatabaseDAO
    {
        public List<SimpleJobVO> FindAllSimpleJobsForUserMonitorPermissions()
        {
            // No WHERE clause, so every job row is returned whatever the user. Unlike the
            // permission queries below, this call passes no dbTransaction.
            string select = "SELECT ID, JOBNAME, KIND FROM TBNDDJOB";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, select);
            List<SimpleJobVO> retorno = new List<SimpleJobVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SimpleJobVO job = new SimpleJobVO();
                job.Id = Convert.ToInt32(row["ID"]);
                job.JobName = Convert.ToString(row["JOBNAME"]);
                // KIND is read as Int32 and cast straight to the enum. A value with no matching
                // member is kept as a bare number, and a NULL KIND makes Convert.ToInt32 throw
                // InvalidCastException.
                job.Kind = (TorrelioJobType)Convert.ToInt32(row["KIND"]);
                retorno.Add(job);
            }
            return retorno;
        }

        public List<SimpleJobVO> FindJobsToMigrate()
        {
            // The service is fetched once, before the loop, and reused for every row. Because of
            // the "as" cast, a service that is not an INDDLinkComponentService leaves this null,
            // and the first row then throws NullReferenceException. With zero rows no call is
            // made.
            INDDLinkComponentService nddlcSvc = ConnectorServiceFactory.Instance.GetService(ServiceConst.TORRELIOLinkComponent) as INDDLinkComponentService;

            // GetHashCode on these enum members gives their numeric values, so KIND is compared
            // with the stored numbers of the CT-e and MDF-e kinds, the two the migration tool keeps.
            string sqlCommand = string.Concat("SELECT ID, JOBNAME, nddlinkcomponentid, KIND FROM TBNDDJOB WHERE KIND IN (", TorrelioJobType.CTe.GetHashCode(), ",", TorrelioJobType.MDFe.GetHashCode(), ")");
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, sqlCommand);
            List<SimpleJobVO> jobsList = new List<SimpleJobVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SimpleJobVO jobVo = new SimpleJobVO();
                jobVo.Id = Convert.ToInt32(row["ID"]);
                jobVo.JobName = Convert.ToString(row["JOBNAME"]);
                // KIND is read through Int16 here, so a stored value above 32767 throws
                // OverflowException instead of being cast.
                jobVo.Kind = (TorrelioJobType)Convert.ToInt16(row["KIND"]);
                // This is one service call per row, so N migrated jobs cost N link component
                // lookups after the single select.
                jobVo.LinkComponent = nddlcSvc.GetTORRELIOLinkComponent(Convert.ToInt32(row["nddlinkcomponentid"]));
                jobsList.Add(jobVo);
            }
            return jobsList;
        }

        public List<SimpleJobVO> FindNFeJobsToMigrate()
        {
            INDDLinkComponentService nddlcSvc = ConnectorServiceFactory.Instance.GetService(ServiceConst.TORRELIOLinkComponent) as INDDLinkComponentService;

            // This is the same row mapping as FindJobsToMigrate, but it keeps only jobs whose KIND
            // equals the numeric value of EntryNFe.
            string sqlCommand = string.Format("SELECT ID, JOBNAME, nddlinkcomponentid, KIND FROM TBNDDJOB WHERE KIND = {0}", TorrelioJobType.EntryNFe.GetHashCode());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, sqlCommand);
            List<SimpleJobVO> jobsList = new List<SimpleJobVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SimpleJobVO jobVo = new SimpleJobVO();
                jobVo.Id = Convert.ToInt32(row["ID"]);
                jobVo.JobName = Convert.ToString(row["JOBNAME"]);
                jobVo.Kind = (TorrelioJobType)Convert.ToInt16(row["KIND"]);
                jobVo.LinkComponent = nddlcSvc.GetTORRELIOLinkComponent(Convert.ToInt32(row["nddlinkcomponentid"]));
                jobsList.Add(jobVo);
            }
            return jobsList;
        }

        public SimpleJobVO FindSimpleJobById(int id)
        {
            string select = "SELECT ID, JOBNAME, KIND, FILEINTEGRATION FROM TBNDDJOB WHERE ID = " + id.ToString();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, CommandType.Text, select);
            // An unknown id gives null rather than an exception. If more than one row matched,
            // only the first would be used.
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            DataRow row = ds.Tables[0].Rows[0];
            SimpleJobVO retorno = new SimpleJobVO();
            retorno.Id = Convert.ToInt32(row["ID"]);
            retorno.JobName = Convert.ToString(row["JOBNAME"]);
            retorno.Kind = (TorrelioJobType)Convert.ToInt32(row["KIND"]);
            // FILEINTEGRATION is filled only by this finder. The list finders leave it unset.
            retorno.FileIntegration = Convert.ToString(row["FILEINTEGRATION"]);
            return retorno;
        }

        public List<SimpleJobVO> FindSimpleJobByUserPermission(long userId)
        {
            // Achar todos outros grupos user está
            List<long> listUserGroups = GetAllUserGroups(userId);

            // Adiciona userId no final da lista
            listUserGroups.Add(userId);

            // Achar todos os Jobs referente as permissões dadas ao usuário
            List<long> jobPermissioneds = GetAllJobsPermissioneds(listUserGroups);
            // The permitted job ids become the SQL fragment placed inside the IN clause below.
            string jobIdIn = uIO.ConcatJobIdIn(jobPermissioneds, "TBNDDJOB.ID");
            string commandText = string.Format(@"select TBNDDJOB.ID, TBNDDJOB.JOBNAME, TBNDDJOB.KIND " +
                                 @"from TBNDDJOB " +
                                 @"where (TBNDDJOB.ID IN ( " + jobIdIn + " ))");

            // Each job is returned once per matching row of TBNDDJOB, not once per permission,
            // because duplicates were removed earlier by the DISTINCT in GetAllJobsPermissioneds.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, commandText);
            List<SimpleJobVO> retorno = new List<SimpleJobVO>();

            // Pegar todos os Jobs
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SimpleJobVO job = new SimpleJobVO();
                job.Id = Convert.ToInt32(row["ID"]);
                job.JobName = Convert.ToString(row["JOBNAME"]);
                job.Kind = (TorrelioJobType)Convert.ToInt32(row["KIND"]);
                retorno.Add(job);
            }
            return retorno;
        }

        public List<SimpleJobVO> FindSimpleJobByJobIdList(List<int> jobIdList)
        {
            // The ids come straight from the caller. The list is not filtered against permissions
            // here.
            string jobIdIn = uIO.ConcatJobIdIn(jobIdList, "TBNDDJOB.ID");
            string commandText = string.Format(@"select TBNDDJOB.ID, TBNDDJOB.JOBNAME, TBNDDJOB.KIND " +
                                 @"from TBNDDJOB " +
                                 @"where (TBNDDJOB.ID IN ( " + jobIdIn + " )) ");

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, commandText);
            List<SimpleJobVO> retorno = new List<SimpleJobVO>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SimpleJobVO job = new SimpleJobVO();
                job.Id = Convert.ToInt32(row["ID"]);
                job.JobName = Convert.ToString(row["JOBNAME"]);
                job.Kind = (TorrelioJobType)Convert.ToInt32(row["KIND"]);
                retorno.Add(job);
            }
            return retorno;
        }

        private List<long> GetAllJobsPermissioneds(List<long> userAndGroups)
        {
            // Pesquisa todos os jobs para as listas de ids passadas 
            string commandText = string.Format(@"SELECT DISTINCT NDDJOBID " +
                                               "FROM TBMONITORPERMISSION " +
                                               "WHERE DENIED = 0 AND USERID IN ({0})", string.Join(",", userAndGroups));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, commandText);
            List<long> retorno = new List<long>();

            // Pega todos os jobs deste grupo ou user
            foreach (DataRow row in ds.Tables[0].Rows)
                retorno.Add(Convert.ToInt64(row["NDDJOBID"]));

            return retorno;
        }

        private List<long> GetAllUserGroups(long userId)
        {
            // Pesquisa todos os grupos que este usuário pertence
            string commandText = @"select DISTINCT GROUPID from TBUSERGROUP where USERID = " + userId.ToString();

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, commandText);
            List<long> retorno = new List<long>();

            // Pega todos os grupos do usuário
            foreach (DataRow row in ds.Tables[0].Rows)
                retorno.Add(Convert.ToInt64(row["GROUPID"]));

            return retorno;
        }

        public List<long> FindUserGroups(long userID)
        {
            // Unlike GetAllUserGroups, this query joins each GROUPID to a TBUSER row and returns
            // that row's ID. Group ids with no matching TBUSER row are dropped, and there is no
            // DISTINCT.
            string sqlCommand = string.Format("SELECT ID FROM TBUSERGROUP INNER JOIN TBUSER ON TBUSERGROUP.GROUPID = TBUSER.ID WHERE TBUSERGROUP.USERID = {0}",
                                              userID);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
            List<long> groups = new List<long>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                groups.Add(Convert.ToInt64(row["ID"]));
            }
            return groups;
        }

        public TorrelioJobVO FindTorrelioJobById(int id)
        {

            DataBaseParameters parameters = new DataBaseParameters();
            // The id is sent as a typed Int32 parameter, not spliced into the SQL text. The name
            // must match the placeholder built on the next line.
            parameters.Add(dbProvider.CreateParameter("JOBID", id, ParameterDirection.Input, DbType.Int32));

            // The provider supplies the placeholder prefix. For a provider whose prefix is "@",
            // the text ends in "ID = @JOBID".
            string select = "SELECT * FROM TBNDDJOB WHERE ID = " + dbProvider.DBParameterPrefix() + "JOBID";
            DataSet dsData = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, select, parameters);
            if (dsData.Tables[0].Rows.Count == 0)
                return null;
            // Only the first row is mapped, and null is returned when no job has this id.
            TorrelioJobVO job = (TorrelioJobVO)FillTORRELIOJob(dsData.Tables[0].Rows[0], null, true);
            return job;
        }

        /// <summary>
        /// This overload is chosen for a long argument and the int one for an int. Both run the
        /// same select and the same mapping.
        /// </summary>
        public TorrelioJobVO FindTorrelioJobById(long id)
        {
            string strSelect = @"SELECT * FROM TBNDDJOB WHERE ID = {0}JOBID";

            // The prefix is put in front of JOBID through the {0} slot, giving the same
            // placeholder text as the int overload.
            strSelect = string.Format(strSelect, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters()
            {
                { "JOBID", id },
            };

            DataSet dsData = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, strSelect, parameters);

            if (dsData.Tables[0].Rows.Count == 0)
                return null;

            TorrelioJobVO job = FillTORRELIOJob(dsData.Tables[0].Rows[0], null, true);

            return job;
        }


    }
}
