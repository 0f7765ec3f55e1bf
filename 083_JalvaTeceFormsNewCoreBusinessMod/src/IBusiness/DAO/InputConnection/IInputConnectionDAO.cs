/*
 * Declares the InputConnectionVO access beyond IDaoBase. Three methods each create an event on an
 * input connection from a TorrelioJobVO, the event XML and a document key; they differ only in the
 * event kind, namely cancel, insuccess and cancel insuccess. A fourth finds the database input
 * connection by job key.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.DAO;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.InputConnection
{
    /// <summary>
    /// Data access of InputConnectionVO, as InputConnectionDAOImpl (022) implements it.
    /// </summary>
    public interface IInputConnectionDAO : IDaoBase<InputConnectionVO>
    {
        void CreateCancelEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey);
        void CreateInsuccessEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey);
        void CreateCancelInsuccessEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey);
        InputConnectionVO FindDataBaseInputConnectionByJobKey(string jobKey);
    }
}
