using log4net;
using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.Core.DAO;
using JalvaTec.eForms.PowerBIReport.Log;
using System;
using System.Data;

namespace JalvaTec.eForms.PowerBIReport.DAO
{
    /// <summary>
    /// Base para criação das implementações dos DAO.
    /// Inclui um logger padrão e métodos para configuração do provedor de conexão.
    /// </summary>
    public class AbstractDAOImpl : IDataBaseDAO
    {
        protected ILog log = PowerBILog.Instance.GetLogger(PowerBILog.PowerBIReportService);

        protected IDbConnection dbConnection;

        protected IDbTransaction dbTransaction;

        protected IProvider dbProvider;

        /// <summary>
        /// Método para configurar a conexão de um DAO
        /// </summary>
        /// <param name="connection">conexão a ser configurada</param>
        public void SetConnection(IDbConnection connection)
        {
            dbConnection = connection;
        }

        /// <summary>
        /// Método para configurar a conexão de um DAO.
        /// </summary>
        /// <param name="transaction">transação a ser configurada</param>
        public void SetTransaction(IDbTransaction transaction)
        {
            this.dbTransaction = transaction;
        }


        /// <summary>
        /// Método convenience para tratamento do retorno referente à um long
        /// </summary>
        /// <param name="data">objeto retornado</param>
        /// <returns>retorna o long convertido</returns>
        public long GetLong(object data)
        {
            // Throws when data is null, and a FormatException for anything non-numeric, such as
            // DBNull, whose ToString is empty.
            return long.Parse(data.ToString());
        }

        /// <summary>
        /// Método convenience para tratamento do retorno referente à um int.
        /// </summary>
        /// <param name="data">objeto retornado</param>
        /// <returns>retorna o int convertido</returns>
        public int GetInt(object data)
        {
            return int.Parse(data.ToString());
        }

        /// <summary>
        /// Write-only in practice: the getter always throws, so subclasses must read the dbProvider
        /// field instead.
        /// </summary>
        public IProvider DBProvider
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                this.dbProvider = value;
            }
        }
    }
}
