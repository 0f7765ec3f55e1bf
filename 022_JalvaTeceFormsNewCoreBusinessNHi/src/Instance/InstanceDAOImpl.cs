/*
 * Finds connector instances, either directly by service name, control id or id, or by following a
 * log document or a job to the instance of its executor. The three direct lookups only consider
 * rows whose VersionDll is "2.0", so a row with any other value is never returned, even when its
 * name or id matches. Each method returns the first match or null.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Instance;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Instance;
using NHibernate.Linq;
using NHibernate.Type;
using Spring.Data.NHibernate;
using System;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Instance
{
    public class InstanceDAOImpl : DaoBase<InstanceVO>, IInstanceDAO
    {
        public InstanceVO FindConnectorInstanceByServiceName(string serviceName)
        {
            // When more than one "2.0" instance has this service name, the first row returned
            // wins.
            var instancias = from instance in CurrentSession.Query<InstanceVO>()
                             where
                                 instance.ServiceName == serviceName &&
                                 instance.VersionDll == "2.0"
                             select instance;

            return instancias.FirstOrDefault();
        }

        public InstanceVO FindConnectorInstanceByControlId(long controlId )
        {
            var instancias = from instance in CurrentSession.Query<InstanceVO>()
                             where
                                 instance.ControlId == controlId &&
                                 instance.VersionDll == "2.0"
                             select instance;

            return instancias.FirstOrDefault();

        }

        /// <summary>
        /// Método que retorna a instancia do conector em que foi executada a procedure que realizou e emissão do documento.
        /// </summary>
        /// <param name="logDocID">LOG_DOC.ID matriz do CT-e, sem os eventos associados. </param>
        /// <returns>Instancia do conector.</returns>
        public InstanceVO FindConnectorInstanceIdByLogDocId(long logDocID)
        {
            try
            {

                //Retorna a instancia do conector em que o documento foi adicionado em um dos Executores do conector.
                var result = from l in CurrentSession.Query<LogDocumentVO>()
                             where l.Id == logDocID
                             select l.Job.Executor.ConnectorInstance;

                // Any() and FirstOrDefault() each run the query, so a found instance costs two
                // round trips. An unknown logDocID returns null.
                if (result.Any())
                {
                    return result.FirstOrDefault();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public InstanceVO FindConnectorInstanceFromEventExecutorByJobId(long jobId)
        {
            // Uses the job's EventExecutor, not its Executor, so for the same job it can give a
            // different instance than FindConnectorInstanceIdByLogDocId.
            var instance = from job in CurrentSession.Query<TorrelioCteJobVO>()
                           where job.Id == jobId
                           select job.EventExecutor.ConnectorInstance;

            return instance.FirstOrDefault();
        }

        public override InstanceVO GetById(long id)
        {
            // Fetches the session itself and sets FlushMode.Always, so unsaved changes in that
            // session are flushed before the query runs.
            var currentSession = SessionFactoryUtils.GetSession(HibernateTemplate.SessionFactory, true);
            currentSession.FlushMode = global::NHibernate.FlushMode.Always;
            currentSession.CacheMode = global::NHibernate.CacheMode.Normal;

            // This is a query rather than a load by key, so an id whose row has another VersionDll
            // returns null.
            var instance = from inst in currentSession.Query<InstanceVO>()
                                                                     where inst.Id == id && inst.VersionDll == "2.0"

                           select inst;

            var result = instance.FirstOrDefault();
            return result;
        }
    }
}
