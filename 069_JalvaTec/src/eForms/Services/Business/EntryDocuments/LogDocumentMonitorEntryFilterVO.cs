/*
 * Entry-document monitor filter that adds destination and tomador CNPJ ranges, both starting as
 * InitField.iTextOpt, to the base log document filter.
 */
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class LogDocumentMonitorEntryFilterVO : LogDocumentMonitorFilterVO
    {
        private string _CNPJDestRange = InitField.iTextOpt;
        private string _CNPJTomadorRange = InitField.iTextOpt;

        public string CNPJTomadorRange
        {
            get { return _CNPJTomadorRange; }
            set { _CNPJTomadorRange = value; }
        }

        public string CNPJDestRange
        {
            get { return _CNPJDestRange; }
            set { _CNPJDestRange = value; }
        }

        /// <summary>
        /// True when any of the number, CNPJ, destination CNPJ or series ranges differs from
        /// string.Empty; a null range also counts as set. The tomador range plays no part.
        /// </summary>
        public bool HasAdvancedFilter
        {
            get
            {
                return (DocNumberRange != string.Empty ||
                    CNPJRange != string.Empty ||
                    CNPJDestRange != string.Empty ||
                    SeriesRange != string.Empty);
            }
        }

    }
}
