/*
 * Holds one run of a Cold request: its ids, status, the request data both as XML and as an object,
 * the output file name and the ids of the documents generated.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.Cold
{
    public class RequestInstance
    {
        public List<long> GeneratedDocs { get; set; }
        public long ColdConnectionId { get; set; }
        public int TotalDocumentsGenerated { get; set; }
        /// <summary>
        /// RequestDataXML and RequestData are set on their own; nothing here keeps them in step.
        /// </summary>
        public string RequestDataXML { get; set; }
        public ColdRequestDataVO RequestData { get; set; }
        public RequestInstanceStatus RequestInstanceStatus { get; set; }
        public long InstanceId { get; set; }
        public long RequestId { get; set; }
        public long RequestInstanceId { get; set; }
        private string _filename;
        public string FileName { get => _filename; set => _filename = value; }
        /// <summary>
        /// Starts GeneratedDocs as an empty list so ids can be added without a null check.
        /// </summary>
        public RequestInstance()
        {
            this.GeneratedDocs = new List<long>();
        }
    }
}
