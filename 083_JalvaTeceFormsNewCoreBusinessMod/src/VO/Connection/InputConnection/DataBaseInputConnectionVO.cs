/*
 * Database input connection holding a connection string, table name, provider kind and a list of
 * job keys. The constructor sets JobKeys to an empty list, so a new instance never starts with
 * null.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.VO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection
{    
    public class DataBaseInputConnectionVO : InputConnectionVO
    {
        public DataBaseInputConnectionVO()
        {
            this.JobKeys = new List<string>();
        }

        public virtual string ConnectionString { get; set; }
        public virtual string TableName { get; set; }              
        public virtual DBProvidersEnum ProviderKind { get; set; }
        public virtual IList<string> JobKeys { get; set; }
        
    }
}
