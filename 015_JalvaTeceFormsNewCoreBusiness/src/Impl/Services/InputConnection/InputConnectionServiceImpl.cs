/*
 * Gives input connection records the generic ServiceBase operations plus event writes and a
 * lookup. Each of these is passed unchanged to the DAO, which the constructor also passes to the
 * base.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.InputConnection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.InputConnection;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.InputConnection
{
    public class InputConnectionServiceImpl : ServiceBase<InputConnectionVO>, IInputConnectionService
    {
        private IInputConnectionDAO dao;

        public InputConnectionServiceImpl(IInputConnectionDAO inputConnectionDAO) : base(inputConnectionDAO)
        {
            dao = inputConnectionDAO;
        }

        /// <summary>
        /// The cancel, insuccess and cancel-insuccess event writers share one signature, taking the
        /// job, the event XML and the document key. They differ only in which DAO call they make.
        /// </summary>
        public void CreateCancelEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey)
        {
            dao.CreateCancelEventOnInputConnection(job, xmlEvento, documentKey);
        }

        public void CreateInsuccessEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey)
        {
            dao.CreateInsuccessEventOnInputConnection(job, xmlEvento, documentKey);
        }

        public void CreateCancelInsuccessEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey)
        {
            dao.CreateCancelInsuccessEventOnInputConnection(job, xmlEvento, documentKey);
        }

        /// <summary>
        /// Returns whatever the DAO finds for the job key, with no null check or change here.
        /// </summary>
        public InputConnectionVO FindDataBaseInputConnectionByJobKey(string jobKey)
        {
            return dao.FindDataBaseInputConnectionByJobKey(jobKey);
        }
    }
}
