using System;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    /// <summary>
    /// Discard of a Front-End document (TBFRONTENDDISCARD): who discarded it and when.
    /// </summary>
    public class SELDERIXFrontEndDiscardVO
    {
        public long Id { get; set; }

        public SELDERIXFrontEndDocumentVO FrontEndDocument { get; set; }

        public string Username { get; set; }

        public DateTime DiscardDate { get; set; }
    }
}
