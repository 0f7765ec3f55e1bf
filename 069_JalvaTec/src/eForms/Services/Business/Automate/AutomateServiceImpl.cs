/*
 * Automate queue rows are written and read through the automate DAO, and the contingency copy of
 * an aborted document is built from them. Insert and Delete each open a connection, begin a
 * transaction, make one DAO call and commit. CreateNewLogDocumentAndProcess works in three steps.
 * It rebuilds the 44-digit access key with the new emission type and, when given, a new series and
 * number. It rewrites the base send XML to match that key. It then stores a new log document and,
 * after it, a send process through the services from ConnectorServiceFactory.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;

using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.Business.Automate
{
    /// <summary>
    /// Queue of documents to generate again in contingency (TBAUTOMATE), per connector instance. Each call uses its
    /// own connection; writes commit in their own transaction.
    /// </summary>
    public class AutomateServiceImpl : IAutomateService, IBusinessService
    {
        /// <summary>
        /// The commit is reached only if the DAO insert returns; if it throws, nothing is committed
        /// and the connection is disposed.
        /// </summary>
        public void Insert(long instanceId, long processDataId, bool keepNumericValues, int type, string xJust, bool forceEpec)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                var tran = provider.BeginTransaction(conn);
                var dao = (IAutomateDAO)provider.GetDAO(DAOConst.AutomateDAO, conn, tran);
                dao.Insert(instanceId, processDataId, keepNumericValues, type, xJust, forceEpec);
                provider.CommitTransaction(tran);
            }
        }

        public DataSet FindDocumentsToGnerateNew(long connectorInstanceId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                var dao = (IAutomateDAO)provider.GetDAO(DAOConst.AutomateDAO, conn);
                return dao.FindDocumentsToGnerateNew(connectorInstanceId);
            }
        }

        public void Delete(long automateId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                var tran = provider.BeginTransaction(conn);
                var dao = (IAutomateDAO)provider.GetDAO(DAOConst.AutomateDAO, conn, tran);
                dao.Delete(automateId);
                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Builds the contingency copy of a document whose send was aborted: the XML of the base send process gets the
        /// new tpEmis (type, or the job's contingency type when type is 0), the contingency date and justification,
        /// and, unless keepSerieAndNDoc (or when none are given), the new series and number; the access key and its check digit follow. The new
        /// log document and its send process are stored; the caller removes the automate entry.
        /// </summary>
        public NewProcessVO CreateNewLogDocumentAndProcess(bool keepSerieAndNDoc, NewProcessVO baseSendProcess, long automateId, TorrelioJobVO job, LogDocumentVO oldLogDocument, string newDocNumber, string newSerie, short type, string xJust, bool forceEpec)
        {
            string oldKey = oldLogDocument.DocumentKeyWithoutPrefix;
            // The prefix is whatever precedes the bare key, e.g. "NFe" when DocumentKey is "NFe"
            // followed by the 44 digits.
            string prefix = oldLogDocument.DocumentKey.Substring(0, oldLogDocument.DocumentKey.Length - oldKey.Length);

            // With type 0, an NFe job supplies its ContingencyType and any other job gives 2;
            // forceEpec then overrides either choice with "4".
            string tpEmis = (type != 0 ? type : (job is TorrelioNfeJobVO ? ((TorrelioNfeJobVO)job).ContingencyType : 2)).ToString();
            if (forceEpec) tpEmis = "4";
            // Without new values (the queue row has none) the series and number stay.
            bool newNumbers = !keepSerieAndNDoc && !string.IsNullOrEmpty(newSerie) && !string.IsNullOrEmpty(newDocNumber);
            // New values are zero-padded to the key widths, e.g. series "1" becomes "001" and
            // number "123" becomes "000000123"; otherwise both are cut from the old key at offsets
            // 22 and 25.
            string serie = newNumbers ? Convert.ToInt32(newSerie).ToString("000") : oldKey.Substring(22, 3);
            string number = newNumbers ? Convert.ToInt64(newDocNumber).ToString("000000000") : oldKey.Substring(25, 9);

            // Key layout: cUF(2) AAMM(4) CNPJ(14) mod(2) serie(3) number(9) tpEmis(1) code(8) DV(1).
            string key43 = oldKey.Substring(0, 22) + serie + number + tpEmis + oldKey.Substring(35, 8);
            // The check digit is computed over the 43 rebuilt characters and appended to form the
            // new 44-character key.
            string dv = key43.CheckVerifierDigit();
            string newKey = key43 + dv;

            // An explicit xJust wins; otherwise the justification comes from an eletronic job, or
            // is null for any other job type.
            string justification = !string.IsNullOrEmpty(xJust) ? xJust : (job as TORRELIOEletronicJobVO)?.ContingencyJustification;

            // The decompressed copy is preferred when present.
            XDocument xml = XDocument.Parse(baseSendProcess.DocumentDeCompressed ?? baseSendProcess.Document);
            // First throws if no inf* element has an Id ending in the old key, so a base XML that
            // does not belong to the old key stops the whole copy.
            XElement infDoc = xml.Descendants().First(x => x.Name.LocalName.StartsWith("inf") && x.Attribute("Id") != null && x.Attribute("Id").Value.EndsWith(oldKey));
            infDoc.Attribute("Id").Value = prefix + newKey;
            XElement ide = infDoc.Elements().First(x => x.Name.LocalName == "ide");
            // SetValue only replaces elements that already exist, so a missing tpEmis or cDV stays
            // missing.
            SetValue(ide, "tpEmis", tpEmis);
            SetValue(ide, "cDV", dv);
            if (newNumbers)
            {
                // The XML takes the series and number without padding, e.g. "001" becomes "1". All
                // three number tags are tried because only the one of the document's model is
                // present, and SetValue skips the others.
                SetValue(ide, "serie", Convert.ToInt32(serie).ToString());
                foreach (var name in new[] { "nNF", "nCT", "nMDF" })
                    SetValue(ide, name, Convert.ToInt64(number).ToString());
            }
            // For any tpEmis other than "1", dhCont is set to the local time with its offset, e.g.
            // "-03:00". xJust is also set when a justification exists, and both are appended if
            // absent.
            if (tpEmis != "1")
            {
                SetOrAdd(ide, "dhCont", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz"));
                if (!string.IsNullOrEmpty(justification)) SetOrAdd(ide, "xJust", justification);
            }
            // The same unindented string is stored below as both Document and
            // DocumentDeCompressed.
            string newXml = xml.ToString(SaveOptions.DisableFormatting);

            // Emitter, recipient, value and tracking fields carry over. The document date is now.
            // The job falls back to the passed job when the old document has none.
            var newLogDocument = new LogDocumentVO
            {
                CNPJEmit = oldLogDocument.CNPJEmit,
                Serie = Convert.ToInt16(serie),
                DocumentNumber = Convert.ToInt64(number).ToString(),
                DocumentKey = prefix + newKey,
                DocumentDate = DateTime.Now,
                EmissionDate = oldLogDocument.EmissionDate,
                ErpControl = oldLogDocument.ErpControl,
                Dest = oldLogDocument.Dest,
                DestName = oldLogDocument.DestName,
                TotalValue = oldLogDocument.TotalValue,
                XPed = oldLogDocument.XPed,
                FileName = oldLogDocument.FileName,
                Tracking = oldLogDocument.Tracking,
                Job = oldLogDocument.Job ?? job
            };
            var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            // The insert comes before the process is built because the process takes this log
            // document's DocumentId.
            logDocumentService.InsertLogDocument(newLogDocument);

            var newProcess = (NewProcessVO)baseSendProcess.Clone();
            // The placeholder id is replaced by the id that AddProcess returns.
            newProcess.ProcessID = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            newProcess.LogDocId = newLogDocument.DocumentId;
            newProcess.LogDoc = newLogDocument;
            newProcess.DocumentKey = newLogDocument.DocumentKey;
            newProcess.Document = newXml;
            newProcess.DocumentDeCompressed = newXml;
            newProcess.Status = NewProcessStatus.NotProcessed;
            newProcess.StartDate = DateTime.Now;

            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            newProcess.ProcessID = processService.AddProcess(newProcess);
            return newProcess;
        }

        /// <summary>
        /// Matching is by local name only, ignoring namespace, and only the first match is changed.
        /// </summary>
        private static void SetValue(XElement parent, string name, string value)
        {
            var element = parent.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            if (element != null) element.Value = value;
        }

        /// <summary>
        /// A new element takes the parent's namespace and is appended as the last child of ide.
        /// </summary>
        private static void SetOrAdd(XElement parent, string name, string value)
        {
            var element = parent.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            if (element != null) element.Value = value;
            else parent.Add(new XElement(parent.Name.Namespace + name, value));
        }
    }
}
