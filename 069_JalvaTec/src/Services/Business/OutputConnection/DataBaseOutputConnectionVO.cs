/*
 * Holds the settings for sending output to a database: provider, connection string, table name,
 * job key and a job-encoding flag, all plain get/set properties. The constructor tags the
 * connection type as DataBase, and each string starts from the shared InitField default.
 */
using System;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Services.Business.OutputConnection
{
    public class DataBaseOutputConnectionVO : OutputConnectionVO
    {
        /// <summary>
        /// Holds the enum's default value until a caller assigns a provider.
        /// </summary>
        private JalvaTec.Core.DAL.DBProviders _dataBaseProvider;
        private String _connectionString = JalvaTec.eForms.VO.Util.InitField.iTextOpt;
        private String _jobKey = JalvaTec.eForms.VO.Util.InitField.iTextOpt;
        private String _tableName = JalvaTec.eForms.VO.Util.InitField.iTextOpt;
        /// <summary>
        /// Stays false unless a caller sets UseJobEncoding.
        /// </summary>
        private bool _useJobEncoding = false;

        public DataBaseOutputConnectionVO()
        {
            this.ConnectionType = OutputConnectionType.DataBase;
        }

        public String ConnectionString { get { return _connectionString; } set { _connectionString = value; } }

        public String JobKey { get { return _jobKey; } set { _jobKey = value; } }

        public bool UseJobEncoding { get { return _useJobEncoding; } set { _useJobEncoding = value; } }

        public String TableName { get { return _tableName; } set { _tableName = value; } }

        public JalvaTec.Core.DAL.DBProviders DataBaseProvider { get { return _dataBaseProvider; } set { _dataBaseProvider = value; } }
    }
}
