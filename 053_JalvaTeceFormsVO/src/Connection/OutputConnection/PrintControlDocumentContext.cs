/*
 * PrintControlDocumentContext carries the inputs for work on one document. It is built either with
 * a way id, XML and boleto count, or with a list of parcels to delete. Values the chosen
 * constructor does not take stay at their defaults.
 */
using JalvaTec.Core.DAL;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.Connection.OutputConnection
{
    public class PrintControlDocumentContext
    {
        public long DocumentId { get; }
        public int WayId { get; }
        public string XmlData { get; }
        public int? NumBoletos { get; }
        public long? TbWayId { get; set; }
        public List<int?> ParcelToDelete { get; set; }

        /// <summary>
        /// Read from DatabaseContext.Instance on every access, not stored when the object is built.
        /// </summary>
        public IProvider Provider => DatabaseContext.Instance.Provider;

        public PrintControlDocumentContext(long documentId, int wayId, string xmlData, int? numBoletos)
        {
            DocumentId = documentId;
            WayId = wayId;
            XmlData = xmlData;
            NumBoletos = numBoletos;
        }

        public PrintControlDocumentContext(long documentId, List<int?> parcelToDelete)
        {
            DocumentId = documentId;
            ParcelToDelete = parcelToDelete;
        }
    }
}
