/*
 * Reads one document's stored XML fields with a raw SQL query against a table the caller names,
 * decompresses each field through CompressionHelper, and returns them in a new ProcessVO.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Cold;


namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Cold
{
    public class ColdConnectionDAOImpl : DaoBase<ColdConnectionVO>, IColdConnectionDAO
    {
        /// <summary>
        /// Gets the document in cold.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="documentKey">The document key.</param>
        /// <returns></returns>
        public ProcessVO GetDocumentInCold(string tableName, string documentKey)
        {
            
            string query = "SELECT XML_AUT, XML_CTE, XML_DADOSADIC FROM " + tableName + " WHERE IDE_ID = :ideId";
            // The key gets the "CTe" prefix before it is matched against IDE_ID, so callers pass
            // the key without it.
            var coldResults = CurrentSession.CreateSQLQuery(query).SetParameter("ideId", "CTe" + documentKey).List();
            var coldResult = new ProcessVO {ProcessData = new ProcessDataVO()};
            // If several rows match, each pass overwrites the fields and the last row wins; if
            // none match, the ProcessData fields are never assigned.
            foreach (object[] item in coldResults)
            {
                coldResult.ProcessData.DocumentLegacy = CompressionHelper.DeCompress(item[1].ToString());
                coldResult.ProcessData.RetXml = CompressionHelper.DeCompress(item[0].ToString());
                coldResult.ProcessData.ExtraDoc = CompressionHelper.DeCompress("<extradoc>" + item[2]?.ToString() + "<\\extradoc>");                
            };
            return coldResult;
        } 


    }
}
