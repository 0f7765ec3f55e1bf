/*
 * Declares the contract for processing Way documents into database tables described by a
 * WayConnectionVO. Most members take that connection as a parameter. The master-table insert, the
 * hash-code lookup and the log-document lookup all return long ids.
 */
using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Connection.InputConnection;

namespace JalvaTec.Services.Business.Way
{
    public interface IWayProcessService : IBusinessService
    {
        /// <summary>
        /// Returns void and takes a caller-supplied dictionary whose keys are long and whose values
        /// are WayDocumentVO lists.
        /// </summary>
        void FindWayDocuments(IDictionary<long, List<WayDocumentVO>> _documents);
        void MountAllSQLData(WayConnectionVO wcvo);
        long FindWayByHashCode(int hashcode, WayConnectionVO wcvo);
        long InsertMasterTable(int hashCode, WayDocumentVO wdvo, WayDocumentData wdd, WayConnectionVO wcvo);
        void SetErrorStatus(long id, string message);
        void InsertChildren(List<WayChildInsertVO> children, WayConnectionVO wcvo);
        void CheckWayConnection(WayConnectionVO wayConnection);
        /// <summary>
        /// Takes three inputs: the field to check, the original field and the full list of fields.
        /// </summary>
        void CheckWayField(TORRELIOWayFieldVO field, TORRELIOWayFieldVO originalField, List<TORRELIOWayFieldVO> fields);
        bool CheckWayRegisterNumber(string tableName);
        bool FindWayTable(string tableName);
        void CreateMasterWayTable(WayConnectionVO way);
        void CreateChildWayTable(WayConnectionVO way);
        long GetMasterIDByLogDocID(WayConnectionVO way, long logDocID);
    }
}
