/*
 * Deletes expired user notifications and marks a single notification as read in SQL Server. Each
 * is one parameterized statement with a ROWLOCK hint, run on the inherited connection and
 * transaction.
 */
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using System;
using System.Data;
using System.Data.SqlClient;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
	public class SQLUserNotificationDAOImpl : AbstractUserNotificationDAOImpl
	{
		#region Public Methods        

		/// <summary>
		/// Remove todas as notificações expiradas
		/// </summary>
		public override void DeleteAllExpirated()
		{
			// Removes only rows whose EXPIRATIONDATE is strictly earlier than the cutoff, so a row
			// expiring at exactly that moment stays.
			string sql = $"DELETE FROM TBUSERNOTIFICATION WITH(ROWLOCK) WHERE EXPIRATIONDATE < {dbProvider.DBParameterPrefix()}EXPIRATIONDATE";

			DataBaseParameters pars = new DataBaseParameters();
			// The cutoff is DateTime.Now, the local time of the machine running this code, bound
			// explicitly as DbType.DateTime.
			pars.Add(dbProvider.CreateParameter("EXPIRATIONDATE", DateTime.Now, ParameterDirection.Input, DbType.DateTime));

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, pars, false);
		}

		/// <summary>
		/// Seta a notificação como lida
		/// </summary>
		/// <param name="id">Id da notificação</param>
		public override void SetAsRead(long id)
		{
			// STATUS 1 is the read state written here. It updates the rows carrying that id, and
			// if none match, nothing changes and no error is raised.
			string sql = string.Format($"UPDATE TBUSERNOTIFICATION WITH(ROWLOCK) SET STATUS = 1 WHERE ID = {dbProvider.DBParameterPrefix()}ID");

			DataBaseParameters pars = new DataBaseParameters();
			pars.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64));
			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, pars, false);
		}

		#endregion
    }
}
