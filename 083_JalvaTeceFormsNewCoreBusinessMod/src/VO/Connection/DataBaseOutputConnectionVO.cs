/*
 * Database output connection describing a connection string, table, provider and job key.
 * ConnectionType is set to DataBase at construction. UseJobEncoding is a plain flag with no logic
 * here.
 */
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    public class DataBaseOutputConnectionVO : OutputConnectionVO
    {
        public DataBaseOutputConnectionVO()
        {
            this.ConnectionType = OutputConnectionType.DataBase;
        }

        public virtual string ConnectionString { get; set; }

        // Corresponde ao campo DatabaseName em B2BCompanyParameter, que decidimos nomear como JobKey ao final
        public virtual string JobKey { get; set; }

        public virtual bool UseJobEncoding { get; set; }

        public virtual string TableName { get; set; }

        public virtual DBProvidersEnum DataBaseProvider { get; set; }

    }
}
