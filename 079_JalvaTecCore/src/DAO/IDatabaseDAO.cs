using System.Data;
using JalvaTec.Core.DAL;

namespace JalvaTec.Core.DAO
{
    /// <summary>
    /// Interface dos DAOS que acessam a Base de Dados. Usado pelos objetos de Negócios, 
    /// com JalvaTec.Platform.DAO e com as especializações dos DAOS
    /// </summary>
    public interface IDatabaseDAO
    {
        void SetConnection(IDbConnection connection);
        void SetTransaction(IDbTransaction transaction);
        /// <summary>
        /// Set by DataBaseProvider when the DAO is handed out.
        /// </summary>
        IProvider DBProvider { get; set; }
    }
}
