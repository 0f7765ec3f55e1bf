/*
 * Base for data-access objects: keeps the connection, transaction and provider that callers inject
 * through setters, and turns query result values into numbers by parsing their text.
 */
using System;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using System.Data;

namespace JalvaTec.Services.DAO {
    public class AbstractDAOImpl : IDatabaseDAO {

        #region [ Atributos ]

        protected IDbConnection dbConnection;
        protected IDbTransaction dbTransaction;
        protected IProvider dbProvider;

        #endregion

        #region [ IDatabaseDAO ]

        public void SetConnection(IDbConnection connection) {
            dbConnection = connection;
        }

        public void SetTransaction(IDbTransaction transaction) {
            dbTransaction = transaction;
        }

        /// <summary>
        /// Parses the text form of data: a boxed 42 gives "42" and then 42; null data, non-integer
        /// text or a value out of range throws.
        /// </summary>
        public long GetLong(Object data) {
            return Int64.Parse(data.ToString());
        }

        public int GetInt(Object data) {
            return Int32.Parse(data.ToString());
        }
        #endregion

        public IProvider DBProvider {
            get => throw new Exception("The method or operation is not implemented."); 
            set => dbProvider = value; 
        }
    }
}
