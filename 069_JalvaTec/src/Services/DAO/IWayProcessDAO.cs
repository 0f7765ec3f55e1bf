/*
 * Declares data access for way tables: a master table located by an int hash code, child tables,
 * and status or error marking by id. It also exposes command preparation, so a caller can get an
 * IDbCommand from PrepareInsertChildTable or PrepareStatusChange and pass it, together with
 * DataBaseParameters, to ExecutePreparedCommand.
 */
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business.Way;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Services.DAO
{
	public interface IWayProcessDAO : IDatabaseDAO
	{
		/// <summary>
		/// Returns void, so any result can only come back through the list passed in.
		/// </summary>
		void FindWayDocumentsOrderedByWay(List<WayDocumentVO> waysDocuments);
		void MountAllSQLData(WayConnectionVO wcvo);
		long FindWayByHashCode(int hashcode, WayConnectionVO wcvo);
		long InsertMasterTable(int hashcode,WayDocumentVO wdvo,
								WayDocumentData wdd, WayConnectionVO wcvo);
		void SetWayInputStatusCompleted(long id);
		void SetErrorStatus(long id, string message);
		bool CheckChildExists(JalvaTec.Services.Business.Way.WayChildInsertVO child,
								WayConnectionVO wcvo);
		System.Data.IDbCommand PrepareInsertChildTable(string sql);
		System.Data.IDbCommand PrepareStatusChange();
		void ExecutePreparedCommand(System.Data.IDbCommand command,
				JalvaTec.Core.DAL.DataBaseParameters parameters);

		bool FindWayTable(string tableName);
		bool CheckWayRegisterNumber(string tableName);

		void CreateMasterWayTable(WayConnectionVO way);
		void CreateChildWayTable(WayConnectionVO way);

		long GetMasterIDByLogDocID(WayConnectionVO way, long logDocID);
	}
}
