/*
 * Gathers the CTe, NFe and MDFe-transport documents found in each infMunDescarga block under
 * infDoc into a flat list, one entry per document. GenerateXmlData then pages that list out as
 * infMunDescarga registers. Execute chooses which documents to keep from two flags. It can replace
 * a document's access key with a masked CNPJ, series and number cut from that key. It also resets
 * startIndex, which the paging calls move forward by maxOccurs each time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.MDFe
{
    public class MDFeOriginalDocumentManager300 : AbstractXmlDataManager
    {
        private int startIndex;

        #region Properties        

        public override IDictionary<string, Type> ArrayListTypes => MDFe300Mapper.OriginalArrayListTypes;

        public override IDictionary<string, string> Attributes => MDFe300Mapper.OriginalAttributes;

        public override IDictionary<string, Hashtable> CodeFields => throw new NotImplementedException();

        private List<MDFeFullOriginalDocument300VO> items = new List<MDFeFullOriginalDocument300VO>();

        #endregion Properties

        #region Constructor

        public MDFeOriginalDocumentManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        #endregion Constructor

        #region Methods

        public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, bool hideRemDocuments, bool printOriginaryDoc, bool constrastCNPJCPFSerieNumberDoc)
        {
            startIndex = 0;

            Type type = typeof(MDFeOriginalDocument300VO);

            IEnumerable<XElement> elements = xDoc.FindElement("infDoc").FindChildren("infMunDescarga");

            // The list is cleared in place so that a repeated Execute does not mix results.
            if (this.items != null)
            {
                this.items.Clear();
            }
            else
            {
                this.items = new List<MDFeFullOriginalDocument300VO>();
            }

            foreach (var element in elements)
            {
                //Para cada Municipio Descarregamento
                foreach (XElement subElement in element.Elements())
                {
                    //Processar apenas os documentos
                    if (subElement.Name.LocalName.Equals("infCTe") ||
                        subElement.Name.LocalName.Equals("infNFe") ||
                        subElement.Name.LocalName.Equals("infMDFeTransp"))
                    {
                        MDFeFullOriginalDocument300VO docVO = new MDFeFullOriginalDocument300VO();
                        MDFeOriginalDocument300VO subVO = new MDFeOriginalDocument300VO();
                        bool add = false;

                        // The element is mapped before the flags are checked, so skipped documents
                        // are still parsed.
                        this.ProcessType(type, type.Name, subVO, subElement);

                        // infCTe and infNFe are kept when either flag is set, and infMDFeTransp
                        // always. Other children of infMunDescarga never reach this point.
                        if (subElement.Name.LocalName.Equals("infCTe") && (printOriginaryDoc | constrastCNPJCPFSerieNumberDoc))
                        {
                            subVO.tpDoc = "CTe";

                            if (constrastCNPJCPFSerieNumberDoc && !string.IsNullOrEmpty(subVO.chCTe))
                            {
                                // The key is saved before it may be blanked, since the fields
                                // below are cut from it.
                                var chCTe = subVO.chCTe;

                                // Without printOriginaryDoc, only the derived CNPJ, series and
                                // number remain visible.
                                if (!printOriginaryDoc)
                                {
                                    subVO.chCTe = string.Empty;
                                }

                                // The CNPJ is 14 characters at offset 6, the series 3 at offset 22
                                // and the number 9 at offset 25. A key under 34 characters makes
                                // Substring throw.
                                subVO.CNPJ = chCTe.Substring(6, 14);
                                subVO.CNPJ = this.InsertMaskCNPJ(subVO.CNPJ);
                                subVO.serie = chCTe.Substring(22, 3);
                                subVO.nCT = chCTe.Substring(25, 9);
                                subVO.nCT = subVO.nCT.TrimStart('0');
                            }

                            add = true;
                        }
                        else if (subElement.Name.LocalName.Equals("infNFe") && (printOriginaryDoc | constrastCNPJCPFSerieNumberDoc))
                        {
                            subVO.tpDoc = "NFe";

                            if (constrastCNPJCPFSerieNumberDoc && !string.IsNullOrEmpty(subVO.chNFe))
                            {
                                var chNFe = subVO.chNFe;

                                if (!printOriginaryDoc)
                                {
                                    subVO.chNFe = string.Empty;
                                }

                                subVO.CNPJ = chNFe.Substring(6, 14);
                                subVO.CNPJ = this.InsertMaskCNPJ(subVO.CNPJ);
                                subVO.serie = chNFe.Substring(22, 3);
                                subVO.nNF = chNFe.Substring(25, 9);
                                // "000000042" becomes "42".
                                subVO.nNF = subVO.nNF.TrimStart('0');
                            }

                            add = true;
                        }
                        else if (subElement.Name.LocalName.Equals("infMDFeTransp"))
                        {
                            subVO.tpDoc = "MDFe";
                            add = true;
                        }

                        if (add)
                        {
                            docVO.OriginalDocument.Add(subVO);
                            // One list entry per kept document, so maxOccurs limits documents per
                            // page.
                            this.items.Add(docVO);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Insert positions include the characters already inserted, turning "11222333000144" into
        /// "11.222.333/0001-44".
        /// </summary>
        private string InsertMaskCNPJ(string cnpj)
        {
            return cnpj.Insert(2, ".").Insert(6, ".").Insert(10, "/").Insert(15, "-");
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            int loops = this.items.Count < maxOccurs ? this.items.Count : maxOccurs;

            // At most maxOccurs entries from startIndex, skipping indexes past the end, so the
            // final page may hold fewer.
            for (int i = this.startIndex; i < loops + this.startIndex; i++)
            {
                if (i < this.items.Count)
                {
                    foreach (MDFeOriginalDocument300VO document in this.items[i].OriginalDocument)
                    {
                        // The index is relative to the page, so each page numbers from 0.
                        ProcessGenerateType(document.GetType(), string.Empty, "infMunDescarga", document, sb, i - this.startIndex, -1);
                    }
                }
            }

            this.startIndex += maxOccurs;

            // True while entries remain beyond this page.
            return this.items.Count > this.startIndex;
        }

        #endregion Methods
    }
}
