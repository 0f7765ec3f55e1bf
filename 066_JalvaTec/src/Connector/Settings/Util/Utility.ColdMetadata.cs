using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Util
{
    public static partial class Utility
    {
        /// <summary>
        /// After a CTe job is saved: the CTe engine creates a Cold user for each party the job names
        /// (CreateUserForRem/Exped/Receb/Dest) and grants it the documents of its CNPJ through that party's search
        /// field, which it uses only when the field is allowable. So in the metadata of each Cold connection the job
        /// sends to, those parties' CNPJ fields are marked allowable; a metadata already marking them is left as it is.
        /// </summary>
        public static void UpdateColdMetadata(TorrelioCteJobVO job)
        {
            if (job == null)
                return;

            var fields = new List<string>();
            if (job.CreateUserForRem) fields.Add("REM_CNPJ");
            if (job.CreateUserForExped) fields.Add("EXPED_CNPJ");
            if (job.CreateUserForReceb) fields.Add("RECEB_CNPJ");
            if (job.CreateUserForDest) fields.Add("DEST_CNPJ");
            if (fields.Count == 0)
                return;

            var service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            foreach (ColdConnectionVO cold in ColdConnections(job.TORRELIOLinkComponent))
            {
                if (string.IsNullOrEmpty(cold.metadataFile))
                    continue;

                XDocument metadataXml = XDocument.Parse(cold.metadataFile);
                bool changed = false;
                foreach (XElement search in metadataXml.FindElements("search").Where(x => fields.Contains(x.Attribute("name").ValueOrDefault())))
                {
                    if (search.Attribute("allowable").ValueOrDefault() == "True")
                        continue;
                    search.SetAttributeValue("allowable", "True");
                    changed = true;
                }
                if (!changed)
                    continue;

                cold.metadataFile = metadataXml.ToString();
                ColdMetadataVO metadata = new ColdMetadataVO();
                metadata.LoadFields(cold.metadataFile);
                metadata.oid = cold.id;
                service.UpdateMetadata(metadata, cold.metadataFile);
            }
        }

        private static IEnumerable<ColdConnectionVO> ColdConnections(TORRELIOLinkComponentVO link)
        {
            if (link == null)
                yield break;
            if (link.OutputConnection is ColdConnectionVO)
                yield return (ColdConnectionVO)link.OutputConnection;
            TORRELIOLinkGroupVO group = link as TORRELIOLinkGroupVO;
            if (group == null)
                yield break;
            foreach (TORRELIOLinkComponentVO child in group.TORRELIOLinkComponent)
                foreach (ColdConnectionVO cold in ColdConnections(child))
                    yield return cold;
        }
    }
}
