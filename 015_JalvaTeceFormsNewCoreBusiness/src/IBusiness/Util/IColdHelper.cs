/*
 * Declares builders of Cold files and a document validity check, alongside a settable WorkPath.
 * Each Create method returns a string and takes the connection id, log document id and process id,
 * plus the XML or keys for its case: send, related update, CTe update, extra doc, nullify or
 * event.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Cold Helper, as ColdHelper (015) implements it.
    /// </summary>
    public interface IColdHelper
    {
        string WorkPath { get; set; }
        /// <summary>
        /// Hands the document key back through the out parameter in addition to the returned
        /// string.
        /// </summary>
        string CreateSendProcessFile(long connectionId, string xmlAuthorization, string xmlDocument, string xmlData, string xmlAdditionalData, out string documentKey, long logDocId, long processId, bool isForbidden);
        string CreateUpdateRelatedFile(string ide_id, string ide_id_related, long connectionId, long logDocId, long processId);
        string CreateUpdateCteFile(string ide_id, string accessKey, long connectionId, int status, long logDocId, long processId);
        bool IsValidDocument(string xmlDocument, string xmlData, string autXml, string xmlDadosAdic, out string errorMessage);
        /// <summary>
        /// Adds isEntryDocument to the five-argument overload; both give errorMessage back as an
        /// out string.
        /// </summary>
        bool IsValidDocument(string xmlDocument, string xmlData, string autXml, string xmlDadosAdic, out string errorMessage, bool isEntryDocument);
        string CreateExtraDocProcessFile(long connectionId, string extraDocXmlData, string documentKey, long logDocId, long processId);
        string CreateNullifyProcessFile(long connectionId, string inutlXml, string documentKey, long logDocId, long processId);
        string CreateEventProcessFile(long connectionId, string eventXml, long eventId, string documentKey, EventEnum tpEvento, short nSeq, long logDocId, long processId, string extraDoc);
    }
}
