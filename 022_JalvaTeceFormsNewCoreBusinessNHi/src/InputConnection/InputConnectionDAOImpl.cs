/*
 * Data-access object for input connections. Its lookup reads TorrelioJobVO rows rather than
 * InputConnectionVO rows: it finds the job whose JobKey equals the given key and returns that
 * job's linked InputConnection, or null when no job has that key.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.InputConnection;
using NHibernate.Linq;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.InputConnection
{
    public class InputConnectionDAOImpl : DaoBase<InputConnectionVO>, IInputConnectionDAO
    {
        #region IInputConnectionDAO Members

        public void CreateCancelEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey)
        {
            throw new NotImplementedException();
        }

        public void CreateInsuccessEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey)
        {
            throw new NotImplementedException();
        }

        public void CreateCancelInsuccessEventOnInputConnection(TorrelioJobVO job, string xmlEvento,
            string documentKey)
        {
            throw new NotImplementedException();
        }

        public InputConnectionVO FindDataBaseInputConnectionByJobKey(string jobKey)
        {
            try
            {
                // The key is compared as given, with no lowercasing. If several jobs share the
                // key, the first row the database returns decides the connection.
                var inputConnection = from con in CurrentSession.Query<TorrelioJobVO>()
                                      where con.JobKey == jobKey
                                      select con.InputConnection;

                return inputConnection.FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
