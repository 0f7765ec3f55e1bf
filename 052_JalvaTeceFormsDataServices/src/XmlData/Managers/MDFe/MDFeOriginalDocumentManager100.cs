/*
 * Collects the documents listed inside each infMunDescarga block into a flat list, one entry per
 * document, then pages them out as infMunDescarga registers. Execute decides which document kinds
 * are kept from two flags. When asked, it derives a masked CNPJ, a series and a number from an
 * electronic access key. It can also blank the key, so that only the derived fields are printed.
 * GenerateXmlData then walks the list in blocks of maxOccurs, using startIndex, which Execute
 * resets to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.MDFe
{
    public class MDFeOriginalDocumentManager100 : AbstractXmlDataManager
    {
        /// <summary>
        /// First list position of the next page. Execute sets it to 0, and every GenerateXmlData
        /// call moves it forward by maxOccurs.
        /// </summary>
        private int startIndex;

        #region Properties        

        public override IDictionary<string, Type> ArrayListTypes => MDFe100Mapper.OriginalArrayListTypes;

        public override IDictionary<string, string> Attributes => MDFe100Mapper.OriginalAttributes;

        public override IDictionary<string, Hashtable> CodeFields => throw new NotImplementedException();

        private List<MDFeFullOriginalDocument100VO> items = new List<MDFeFullOriginalDocument100VO>();

        #endregion Properties

        #region Constructor

        public MDFeOriginalDocumentManager100(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        #endregion Constructor

        #region Methods

        public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, bool hideRemDocuments, bool printOriginaryDoc, bool constrastCNPJCPFSerieNumberDoc)
        {
            startIndex = 0;

            Type type = typeof(MDFeOriginalDocument100VO);

            IEnumerable<XElement> elements = xDoc.FindElement("infDoc").FindChildren("infMunDescarga");

            // The list is cleared in place so that each Execute starts from an empty result.
            if (this.items != null)
            {
                this.items.Clear();
            }
            else
            {
                this.items = new List<MDFeFullOriginalDocument100VO>();
            }

            foreach (var element in elements)
            {
                //Para cada Municipio Descarregamento
                foreach (XElement subElement in element.Elements())
                {
                    //Processar apenas os documentos
                    if (subElement.Name.LocalName.Equals("infCTe") ||
                        subElement.Name.LocalName.Equals("infNFe") ||
                        subElement.Name.LocalName.Equals("infNF") ||
                        subElement.Name.LocalName.Equals("infCT") ||
                        subElement.Name.LocalName.Equals("infMDFeTransp"))
                    {
                        MDFeFullOriginalDocument100VO docVO = new MDFeFullOriginalDocument100VO();
                        MDFeOriginalDocument100VO subVO = new MDFeOriginalDocument100VO();
                        bool add = false;

                        // Every matching element is mapped first; whether it is kept is decided
                        // afterwards.
                        this.ProcessType(type, type.Name, subVO, subElement);

                        // infCTe is kept when either flag is set. infCT and infNF are kept only
                        // with printOriginaryDoc, infNFe with either flag, and infMDFeTransp
                        // always.
                        if (subElement.Name.LocalName.Equals("infCTe") && (printOriginaryDoc | constrastCNPJCPFSerieNumberDoc))
                        {
                            subVO.tpDoc = "CTe";

                            // The key is copied before it may be blanked, because the fields below
                            // are still cut from it.
                            if (constrastCNPJCPFSerieNumberDoc && !string.IsNullOrEmpty(subVO.chCTe))
                            {
                                var chCTe = subVO.chCTe;

                                // Without printOriginaryDoc, the key itself is hidden and only the
                                // derived fields below are shown.
                                if (!printOriginaryDoc)
                                {
                                    subVO.chCTe = string.Empty;
                                }

                                // Takes 14 characters from offset 6 as the CNPJ, 3 from offset 22
                                // as the series and 9 from offset 25 as the number. A key shorter
                                // than 34 characters makes Substring throw.
                                subVO.CNPJ = chCTe.Substring(6, 14);
                                subVO.CNPJ = this.InsertMaskCNPJ(subVO.CNPJ);
                                subVO.serie = chCTe.Substring(22, 3);
                                subVO.nCT = chCTe.Substring(25, 9);
                                // Leading zeros are dropped, so "000001234" becomes "1234".
                                subVO.nCT = subVO.nCT.TrimStart('0');
                            }

                            add = true;
                        }
                        else if (subElement.Name.LocalName.Equals("infCT") && printOriginaryDoc)
                        {
                            subVO.tpDoc = "CT";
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
                                subVO.nNF = subVO.nNF.TrimStart('0');
                            }

                            add = true;
                        }
                        else if (subElement.Name.LocalName.Equals("infNF") && printOriginaryDoc)
                        {
                            subVO.tpDoc = "NF";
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
                            // Each kept document gets its own list entry, so paging counts
                            // documents, not unloading blocks.
                            this.items.Add(docVO);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts at positions that account for the characters already added. "11222333000144"
        /// becomes "11.222.333/0001-44". The input needs at least 13 characters, or Insert throws.
        /// </summary>
        private string InsertMaskCNPJ(string cnpj)
        {
            return cnpj.Insert(2, ".").Insert(6, ".").Insert(10, "/").Insert(15, "-");
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            int loops = this.items.Count < maxOccurs ? this.items.Count : maxOccurs;

            // Visits at most maxOccurs entries from startIndex and skips positions past the end,
            // so the last page may be short.
            for (int i = this.startIndex; i < loops + this.startIndex; i++)
            {
                if (i < this.items.Count)
                {
                    foreach (MDFeOriginalDocument100VO document in this.items[i].OriginalDocument)
                    {
                        // Every document in an entry is written with the same page-relative index.
                        ProcessGenerateType(document.GetType(), string.Empty, "infMunDescarga", document, sb, i - this.startIndex, -1);
                    }
                }
            }

            this.startIndex += maxOccurs;

            // True while entries remain after this page. With 5 entries and maxOccurs 2, the calls
            // return true, true, then false.
            return this.items.Count > this.startIndex;
        }

        #endregion Methods
    }
}
