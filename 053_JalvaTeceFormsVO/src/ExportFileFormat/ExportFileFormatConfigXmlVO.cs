/*
 * Serializable holder of five name settings for an export file format: authorization,
 * cancellation, nullify, event and docs.
 */
using System;

namespace JalvaTec.eForms.VO.ExportFileFormat
{
    [Serializable]
    public class ExportFileFormatConfigXmlVO
    {
        public string AuthorizationName { get; set; }
        public string CancellationName { get; set; }
        public string NullifyName { get; set; }
        public string EventName { get; set; }
        public string DocsName { get; set; }
    }
}
