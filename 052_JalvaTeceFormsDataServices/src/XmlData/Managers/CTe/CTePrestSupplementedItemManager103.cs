/*
 * Reads each compComp element under infCteComp into a value object and writes them in pages.
 * Execute must run first: it resets the page position and replaces the stored list. Each
 * GenerateXmlData call then writes the next page.
 */
using JalvaTec.eForms.DataServices.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTePrestSupplementedItemManager103 : AbstractXmlDataManager
    {
        /// <summary>
        /// Records read by Execute, replaced on each call.
        /// </summary>
        private List<CTeFullPrestSupplementedItem103VO> allItems;
        /// <summary>
        /// Start of the next page; reset by Execute and moved forward by maxOccurs after each page.
        /// </summary>
        private int startIndex;

        public override IDictionary<string, Type> ArrayListTypes
        {
            get;
        }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe103Mapper.PrestSupplementedAttributes; }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
        }

        /// <summary>
        /// Starts empty and is owned by this instance.
        /// </summary>
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        public CTePrestSupplementedItemManager103(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;

            var list = new List<CTeFullPrestSupplementedItem103VO>();

            Type type = typeof(CTePrestSupplementedItem103VO);
            // With no infCteComp element the list stays empty, and Execute still clears any
            // earlier results.
            var imgCTeComps = xDoc.FindElement("infCteComp")?.FindChildren("compComp");

            if (imgCTeComps != null)
            {
                foreach (XElement imgCTeComp in imgCTeComps)
                {
                    CTeFullPrestSupplementedItem103VO fullPrestSupplementedItem = new CTeFullPrestSupplementedItem103VO();
                    ProcessType(type, type.Name,
                                fullPrestSupplementedItem.PrestSupplementedItem, imgCTeComp);
                    list.Add(fullPrestSupplementedItem);
                }
            }

            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullPrestSupplementedItem103VO>();
            }
            allItems.AddRange(list);
        }

        #region LayoutDependent

        /// <summary>
        /// Paging works as in the other managers: with 4 items and maxOccurs 3, the first call
        /// writes 0–2 and returns true, and the second writes 3 and returns false.
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            int upperLimit = (allItems.Count < maxOccurs) ? allItems.Count : maxOccurs;

            // Positions past the end are skipped; the index passed on starts at 0 on each page.
            for (int k = startIndex; k < upperLimit + startIndex; k++)
            {
                if (k < allItems.Count)
                {
                    CTePrestSupplementedItem103VO item = allItems[k].PrestSupplementedItem;
                    ProcessGenerateType(item.GetType(), string.Empty,
                    "compComp", item, sb, (k - startIndex), -1);
                }
            }

            startIndex += maxOccurs;

            return (allItems.Count > startIndex);
        }

        #endregion
    }
}
