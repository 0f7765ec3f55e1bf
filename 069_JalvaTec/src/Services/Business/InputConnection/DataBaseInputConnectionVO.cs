/*
 * Holds the settings of an input connection that reads from a database: a connection string, a
 * table name, a provider choice and a list of job keys. Each setting is exposed through a plain
 * get/set property over its backing field.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Connection.InputConnection;

namespace JalvaTec.Services.Business.InputConnection
{
    public class DataBaseInputConnectionVO : InputConnectionVO
    {

        #region Variables
        private String _connectionString = InitField.iTextOpt;
        private String _tableName = InitField.iTextOpt;

        /// <summary>
        /// Starts as an empty list. The JobKeys setter stores the caller's list reference rather
        /// than a copy, so it can also be set to null.
        /// </summary>
        private List<String> _jobKeys = new List<String>();

        /// <summary>
        /// Not initialised here, so it holds the enum's zero value until DataBaseProvider is set.
        /// </summary>
        private DBProviders _dataBaseProvider;
        #endregion

        #region Properties
        public List<String> JobKeys
        {
            get { return this._jobKeys; }
            set { _jobKeys = value; }
        }

        public String ConnectionString
        {
            get { return this._connectionString; }
            set { _connectionString = value; }
        }

        public String TableName
        {
            get { return this._tableName; }
            set { _tableName = value; }
        }

        public DBProviders DataBaseProvider
        {
            get { return this._dataBaseProvider; }
            set { this._dataBaseProvider = value; }
        }
        #endregion
    }
}
