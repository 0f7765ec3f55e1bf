/*
 * Holds cold-import settings under root ConfigColdImportXmlVO: a default-instance flag and a list
 * of per-output entries. Each entry names an output, its first- and second-page layouts with item
 * totals, a folder and two linked IDs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigColdImportXmlVO")]
    public class ParametersColdImportXmlConfigVO
    {
        #region - Propriedades da classe -

        public List<OutputColdImportConfigXmlVO> OutputColdImportConfigXmlList { get; set; }

        public bool UseOnlyDefaultInstance { get; set; }
        
        #endregion

        #region - Construtores -

        /// <summary>
        /// The list starts empty rather than null, and UseOnlyDefaultInstance starts true.
        /// </summary>
        public ParametersColdImportXmlConfigVO()
        {
            this.UseOnlyDefaultInstance = true;
            this.OutputColdImportConfigXmlList = new List<OutputColdImportConfigXmlVO>();
        }
        #endregion
    }

    public class OutputColdImportConfigXmlVO
    {
        public int ColdID { get; set; }

        public string ColdName { get; set; }

        public string FirstPageName { get; set; }

        public int FirstPageTotalItens { get; set; }

        public string SecondPageName { get; set; }

        public int SecondPageTotalItens { get; set; }

        public string PathFolder { get; set; }

        public int DynamicFieldID { get; set; }

        public int CteFormularyId { get; set; }


        /// <summary>
        /// Numeric fields start at -1 and strings at empty, so a fresh entry has no null strings
        /// and every ID differs from 0.
        /// </summary>
        public OutputColdImportConfigXmlVO()
        {
            this.CteFormularyId = -1;
            this.DynamicFieldID = -1;

            this.PathFolder = string.Empty;

            this.SecondPageTotalItens = -1;
            this.SecondPageName = string.Empty;

            this.FirstPageTotalItens = -1;
            this.FirstPageName = string.Empty;

            this.ColdName = string.Empty;
            this.ColdID = -1;
        }
    }
}
