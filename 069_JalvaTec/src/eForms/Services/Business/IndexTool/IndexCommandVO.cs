/*
 * Pairs a script with the connection settings parsed from an XML string, so one object carries
 * both the command and where to run it.
 */
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public class IndexCommandVO
    {
        public string Script { get; set; }
        public JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO ConfigConnection { get; set; }

        public IndexCommandVO(string script, string connectionXml)
        {
            Script = script;

            // Null, empty or whitespace XML leaves ConfigConnection null instead of attempting
            // deserialization.
            if (!string.IsNullOrWhiteSpace(connectionXml))
                ConfigConnection = connectionXml.Deserialize<JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO>();
        }
    }
}
