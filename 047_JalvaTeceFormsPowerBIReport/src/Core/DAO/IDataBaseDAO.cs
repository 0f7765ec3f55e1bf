/*
 * Contract a DAO meets so DataBaseProvider.GetDAO can hand it a connection, an optional
 * transaction and the context's provider.
 */
using JalvaTec.eForms.PowerBIReport.Core.DAL;
using System.Data;

namespace JalvaTec.eForms.PowerBIReport.Core.DAO
{
    public interface IDataBaseDAO
    {
        void SetConnection(IDbConnection connection);
        void SetTransaction(IDbTransaction transaction);
        
        IProvider DBProvider { get; set; }
        
    }
}
