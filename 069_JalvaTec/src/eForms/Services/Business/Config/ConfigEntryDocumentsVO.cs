/*
 * Holds the folder path for invalid entry documents, which starts as InitField.iTextOpt.
 */
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigEntryDocumentsVO
    {
        public string PathInvalidEntry { get; set; }

        public ConfigEntryDocumentsVO()
        {
            this.PathInvalidEntry = InitField.iTextOpt;
        }
    }
}
