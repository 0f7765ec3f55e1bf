using System;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    /// <summary>
    /// Classe que armazena as informações de reprocessamento de um documento do Front-End.
    /// </summary>
    public class SELDERIXFrontEndReprocessVO
    {
        public SELDERIXFrontEndReprocessVO()
        {
            // Stamped with local time when the object is built; callers that need another moment
            // must overwrite it before inserting.
            ReprocessDate = DateTime.Now;
        }

        public long Id { get; set; }

        public SELDERIXFrontEndDocumentVO FrontEndDocument { get; set; }

        public string UserName { get; set; }

        public DateTime ReprocessDate { get; set; }
    }
}
