/*
 * Holds XML import settings: a list of per-cold output configs, a default-instance flag and a
 * schema-validation switch. Each OutputColdImportConfigXmlVO describes one output: names and item
 * totals for a first and a second page, a folder path, a dynamic field id, CT-e and MDF-e
 * formulary ids, and two flags. Both constructors set every field, so a new object never holds a
 * null list or a null string.
 */
using JalvaTec.eForms.VO.Util;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigColdImportXmlVO
    {
        public List<OutputColdImportConfigXmlVO> OutputColdImportConfigXmlList { get; set; }
        public bool UseOnlyDefaultInstance { get; set; }
        public bool DisableSchemaValidation { get; set; }

        public ConfigColdImportXmlVO()
        {
            // A new config uses only the default instance and keeps schema validation on.
            this.UseOnlyDefaultInstance = true;
            this.DisableSchemaValidation = false; 
            this.OutputColdImportConfigXmlList = new List<OutputColdImportConfigXmlVO>();
        }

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
        public int MDFeFormularyId { get; set; }
        public bool PrintOriginaryDoc { get; set; }
        public bool ConstrastCNPJCPFSerieNumberDoc { get; set; }

        /// <summary>
        /// Numeric ids and totals start at InitField.iNumberOpt, strings start empty and both flags
        /// start off, so an unset value can be told apart from a real entry.
        /// </summary>
        public OutputColdImportConfigXmlVO()
        {
            this.CteFormularyId = InitField.iNumberOpt;
            this.MDFeFormularyId = InitField.iNumberOpt;
            this.DynamicFieldID = InitField.iNumberOpt;
            this.PathFolder = string.Empty;
            this.SecondPageTotalItens = InitField.iNumberOpt;
            this.SecondPageName = string.Empty;
            this.FirstPageTotalItens = InitField.iNumberOpt;
            this.FirstPageName = string.Empty;
            this.ColdName = string.Empty;
            this.ColdID = InitField.iNumberOpt;
            this.PrintOriginaryDoc = false;
            this.ConstrastCNPJCPFSerieNumberDoc = false;
        }
    }
}
