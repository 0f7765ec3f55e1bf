/*
 * Holds database connection details under root ConfigDatabaseConnectionVO: server, database, user,
 * password, provider, plain and encrypted connection strings, a table name and extra info. With no
 * constructor, every string starts null.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Enum;
using System.Data.SqlClient;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot(ElementName="ConfigDatabaseConnectionVO")]
    public class ParametersDatabaseXmlConfigVO
    {
        public string TableName { get; set; }

        public string CryptConnectionString { get; set; }

        public string ExtraInfo { get; set; }

        public string Server { get; set; }

        public string Database { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public DBProvidersEnum Provider { get; set; }

        public string ConnectionString { get; set; }

    }
}
