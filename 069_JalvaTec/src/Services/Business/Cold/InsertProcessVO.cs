/*
 * Holds the data for one insert process as public fields: XML payloads, identifiers, event and
 * protocol numbers, status and kind. NullifyInsertFields groups a second set of values and is
 * attached through NullifyFields. Most string fields start as empty strings, so readers need not
 * check them for null.
 */
namespace JalvaTec.Services.Business.Cold
{
    using System;

	public class InsertProcessVO
	{
        public string FileName = string.Empty;
        public string Directory = string.Empty;
        public string XmlDocument = string.Empty;
        public string XmlData = string.Empty;
        public int Connection;
        public int Status;
        public long LogDocId;
        public long ProcessId;
        public int TpEvento;
        public short NSeq;
        public long EventId;
        /// <summary>
        /// Unlike most other strings here, DocumentKey has no initializer and stays null until
        /// assigned.
        /// </summary>
        public string DocumentKey;
        public string XmlAdditional = string.Empty;
        public string XmlAuthorized = string.Empty;
        public string XmlExtraDocs = string.Empty;
        public long DocumentOID;
        public long NProt;
        public DateTime DHRegEvento;
        public string IdeId = string.Empty;
        public string IdeIdRelated = string.Empty;
        public string RefAccessKey = string.Empty;
        /// <summary>
        /// Stays None until a caller sets the kind.
        /// </summary>
        public InsertProcessEnum KindEnum = InsertProcessEnum.None;
        /// <summary>
        /// Created with every instance, so this is non-null unless a caller replaces it with null.
        /// </summary>
        public NullifyInsertFields NullifyFields = new NullifyInsertFields();
        public string DeliveryReceipt = string.Empty;
	}

    public class NullifyInsertFields
    {
        public int NNFIni { get; set; }
        public int NNFEnd { get; set; }
        public short Serie { get; set; }
        public string Cnpj { get; set; }
        public short Model { get; set; }
        public short CUf { get; set; }
        public short Year { get; set; }
        public string xJust { get; set; }
        public DateTime DhReceive { get; set; }
        public string XmlInut { get; set; }
        public long NProt { get; set; }
    }
}
