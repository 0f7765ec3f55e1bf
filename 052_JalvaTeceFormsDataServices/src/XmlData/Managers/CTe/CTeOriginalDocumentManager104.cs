/*
 * Reads emiDocAnt entries and rem document children (infNF, infNFe or infOutros) from a CTe XML
 * into a flat list of value objects, then writes that list out in pages. Execute must run first.
 * It chooses the document kinds from the service type and the raw XML, reads the matching elements
 * and attaches additional fields by zero-padded position. It also sets fixed tpDoc values and
 * splits emitters with several documents into separate entries. GenerateXmlData is then called
 * repeatedly, and the shared startIndex field lets each call continue with the next block of at
 * most maxOccurs entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System.Collections;
using System.Text;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeOriginalDocumentManager104 : AbstractXmlDataManager
    {
        /// <summary>
        /// Flat list filled by Execute and read by GenerateXmlData; each Execute clears and refills
        /// it rather than replacing it.
        /// </summary>
        private List<CTeFullOriginalDocument104VO> allItems;
        /// <summary>
        /// Position in allItems of the next entry GenerateXmlData writes; Execute resets it to 0
        /// and each GenerateXmlData call advances it by maxOccurs.
        /// </summary>
        private int startIndex;
        private CTeTpServEnum _tpServ;
        /// <summary>
        /// Set by GetOriginalDocumentType on each Execute; together with _remetenteDocumentType it
        /// decides which XML children are read and which tag each entry is written under.
        /// </summary>
        private OriginalDocumentTypeEnum _originalDocumentType;
        private RemetenteDocumentTypeEnum _remetenteDocumentType;
        private bool _hideRemDocuments;

        public override IDictionary<string, string> Attributes => CTe104Mapper.OriginalAttributes;

        public override IDictionary<string, Type> ArrayListTypes => CTe104Mapper.OriginalArrayListTypes;

        public override IDictionary<string, Hashtable> CodeFields => CTe104Mapper.OriginalCodeFields;

        public CTeOriginalDocumentManager104(AbstractConvertXmlToXmlDataEngine engine)
            : base(engine)
        { }

        /// <summary>
        /// Must be called before GenerateXmlData, which reads allItems without a null check.
        /// additional maps five-digit position keys to the extra fields for each read entry.
        /// </summary>
        public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, CTeTpServEnum tpServ, bool hideRemDocuments)
        {
            startIndex = 0;
            _tpServ = tpServ;
            _hideRemDocuments = hideRemDocuments;

            // Has to run before the switch below, since it sets both document-kind fields that the
            // rest of this method branches on.
            GetOriginalDocumentType(xDoc.ToString());

            var itensList = new List<CTeFullOriginalDocument104VO>();
            var itensListType = typeof(CTeOriginalDocument104VO);
            IEnumerable<XElement> items = null;

            // Counts every entry read, across both loops; its zero-padded form is the key into
            // additional, so the third entry uses "00002".
            var subIndex = 0;
            switch (_originalDocumentType)
            {
                case OriginalDocumentTypeEnum.EmiDocAnt:
                case OriginalDocumentTypeEnum.EmiDocAntERemetente:
                    items = xDoc.FindElement("infCTeNorm")?.FindChild("docAnt")?.FindChildren("emiDocAnt");
                    break;
                case OriginalDocumentTypeEnum.InfNF:
                    items = xDoc.FindElement("rem")?.FindChildren("infNF");
                    break;
                case OriginalDocumentTypeEnum.InfNFe:
                    items = xDoc.FindElement("rem")?.FindChildren("infNFe");
                    break;
                case OriginalDocumentTypeEnum.InfOutros:
                    items = xDoc.FindElement("rem")?.FindChildren("infOutros");
                    break;
            }

            if (items != null)
            {
                foreach (var item in items)
                {
                    var element = new CTeFullOriginalDocument104VO();

                    ProcessType(itensListType, itensListType.Name, element.OriginalDocument, item);

                    // Entries of the EmiDocAnt-only kind get no additional fields; every other
                    // kind looks up its fields by position.
                    if (_originalDocumentType != OriginalDocumentTypeEnum.EmiDocAnt)
                    {
                        var subIndexStr = subIndex.ToString().PadLeft(5, '0');

                        if (additional.TryGetValue(subIndexStr, out var additionals))
                            element.Additionals.AddRange(additionals);
                    }

                    itensList.Add(element);
                    subIndex++;
                }
            }

            // This second pass appends the rem children after the emiDocAnt entries and keeps
            // counting subIndex. With two emiDocAnt entries and three infNFe children, the infNFe
            // entries use keys "00002" to "00004".
            if (_remetenteDocumentType != RemetenteDocumentTypeEnum.None)
            {
                switch (_remetenteDocumentType)
                {
                    case RemetenteDocumentTypeEnum.InfNF:
                        items = xDoc.FindElement("rem").FindChildren("infNF");
                        break;
                    case RemetenteDocumentTypeEnum.InfNFe:
                        items = xDoc.FindElement("rem").FindChildren("infNFe");
                        break;
                    case RemetenteDocumentTypeEnum.InfOutros:
                        items = xDoc.FindElement("rem").FindChildren("infOutros");
                        break;
                }

                if (items != null)
                {
                    foreach (var item in items)
                    {
                        var element = new CTeFullOriginalDocument104VO();

                        ProcessType(itensListType, itensListType.Name, element.OriginalDocument, item);

                        if (_originalDocumentType != OriginalDocumentTypeEnum.EmiDocAnt)
                        {
                            var subIndexStr = subIndex.ToString().PadLeft(5, '0');

                            if (additional.TryGetValue(subIndexStr, out var additionals))
                                element.Additionals.AddRange(additionals);
                        }

                        itensList.Add(element);
                        subIndex++;
                    }
                }
            }

            //Visto que nesse caso o documento CTe original sempre é o emitente do documento anterior, quando algum tipo dirente do idDocAnt.emiDocAnt for informado, modificar esse campo para 'CTe'   
            if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAnt || _originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente)
            {
                // The typed foreach declarations cast each idDocAnt and idDocAntEle entry to its
                // value-object type; idDocAntPap entries keep their tpDoc.
                foreach (var item in itensList)
                {
                    foreach (CTeIdDocAnt104VO emiDocAnt in item.OriginalDocument.idDocAnt)
                    {
                        foreach (CTeIdDocAntEle104VO idDocAntEle in emiDocAnt.idDocAntEle)
                            idDocAntEle.tpDoc = "CTe";
                    }
                }
            }

            if (_originalDocumentType == OriginalDocumentTypeEnum.InfNF || _remetenteDocumentType == RemetenteDocumentTypeEnum.InfNF)
            {
                //Atribuir o CNPJ/CPF do remetente no documento original do tipo InfNF quando não informado o campo rem.infNF.locRet.CNPJ
                var cpfCnpj = xDoc.FindElement("rem").FindChild("CNPJ").ValueOrDefault() + xDoc.FindElement("rem").FindChild("CPF").ValueOrDefault();

                // The CNPJ and CPF values were joined so that a rem with only a CPF still fills
                // locRet.CNPJ; an entry with its own locRet keeps it unchanged.
                foreach (var item in itensList)
                {
                    if (item.OriginalDocument.infNF != null)
                    {
                        if (item.OriginalDocument.infNF.locRet == null)
                        {
                            item.OriginalDocument.infNF.locRet = new CTeEndReEnt104VO();
                            item.OriginalDocument.infNF.locRet.CNPJ = cpfCnpj;
                        }

                        item.OriginalDocument.infNF.tpDoc = "NF";
                    }
                }
            }
            else if (_originalDocumentType == OriginalDocumentTypeEnum.InfNFe || _remetenteDocumentType == RemetenteDocumentTypeEnum.InfNFe)
            {
                // Reached only when neither document-kind field is InfNF; each entry with an
                // infNFe gets tpDoc "NFe".
                foreach (var item in itensList)
                {
                    if (item.OriginalDocument.infNFe != null)
                    {
                        item.OriginalDocument.infNFe.tpDoc = "NFe";
                    }
                }
            }

            // Clearing drops the entries of any earlier Execute while keeping allItems non-null.
            if (allItems != null)
                allItems.Clear();
            else
                allItems = new List<CTeFullOriginalDocument104VO>();

            //Ajustes do documento original de emissor anterior, na qual pode ter algumas tags repetidas e cada emissor
            //necessita repetir o restante do documento

            foreach (var item in itensList)
            {
                // The entry itself is added first, so the copies that ReplicateEmiDocAntData
                // appends follow it directly in allItems.
                allItems.Add(item);

                if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAnt || _originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente)
                {
                    var actualItem = item.OriginalDocument;
                    ReplicateEmiDocAntData(item, actualItem);
                }
            }
        }

        /// <summary>
        /// Splits one entry so that each allItems entry carries one emitter and, where an emitter
        /// has several idDocAntEle or idDocAntPap entries, only one of them. Example: emitter A
        /// with elements e1 and e2, and emitter B with one element. The original entry keeps A with
        /// e1, a copy holding a clone of A with e2 follows, and then a copy holding B. Emitters
        /// with idDocAntEle entries clear CPF, CNPJ, IE and UF; paper-only emitters keep them.
        /// </summary>
        private void ReplicateEmiDocAntData(CTeFullOriginalDocument104VO fullItem, CTeOriginalDocument104VO actualItem)
        {
            if (actualItem.idDocAnt != null && actualItem.idDocAnt.Count > 0)
            {
                // The emitters are copied out and the live list emptied, so the clones taken from
                // fullItem below are made while it holds no emitters; the first emitter is put
                // back at the end.
                var emiDocAntList = new ArrayList(actualItem.idDocAnt);
                actualItem.idDocAnt.Clear();

                for (var i = 0; i < emiDocAntList.Count; i++)
                {
                    var emiDocAnt = (CTeIdDocAnt104VO)emiDocAntList[i];

                    // A copy is taken for every emitter, but only emitters after the first get
                    // their own entry; the first stays on the original entry, which is already in
                    // allItems.
                    var tempItem = (CTeFullOriginalDocument104VO)fullItem.Clone();
                    if (i > 0)
                        allItems.Add(tempItem);

                    // Only emitters with idDocAntEle entries trigger clearing; at i == 0 the
                    // original entry is cleared as well.
                    if (emiDocAnt.idDocAntEle.Count > 0)
                    {
                        ClearActualItemValues(tempItem.OriginalDocument);

                        if (i == 0)
                            ClearActualItemValues(actualItem);
                    }

                    //Atenção:
                    //Está assumindo que pelo menos um dos valores estará preenchido e vazio (idDocAntEmi.idDocAntEle.*idDocAntPap.*)

                    if (emiDocAnt.idDocAntEle.Count > 1)
                    {
                        // Each element after the first moves to its own copy of tempItem together
                        // with a fresh clone of the emitter. The emitter's list is emptied first,
                        // so that clone carries only the element added to it, and the first
                        // element is put back after the loop.
                        var idDocAntEleList = new ArrayList(emiDocAnt.idDocAntEle);
                        emiDocAnt.idDocAntEle.Clear();

                        for (var j = 1; j < idDocAntEleList.Count; j++)
                        {
                            var idDocAntEle = (CTeIdDocAntEle104VO)idDocAntEleList[j];

                            var tempItem2 = (CTeFullOriginalDocument104VO)tempItem.Clone();
                            allItems.Add(tempItem2);

                            tempItem2.OriginalDocument.idDocAnt.Add(((CTeIdDocAnt104VO)emiDocAntList[i]).Clone());
                            ((CTeIdDocAnt104VO)tempItem2.OriginalDocument.idDocAnt[0]).idDocAntEle.Add(idDocAntEle);
                        }

                        emiDocAnt.idDocAntEle.Add(idDocAntEleList[0]);
                    }
                    else if (emiDocAnt.idDocAntPap.Count > 1)
                    {
                        // The same splitting for paper entries; it runs only when the emitter has
                        // at most one idDocAntEle entry.
                        var idDocAntPapList = new ArrayList(emiDocAnt.idDocAntPap);
                        emiDocAnt.idDocAntPap.Clear();

                        for (var j = 1; j < idDocAntPapList.Count; j++)
                        {
                            var idDocAntPap = (CTeIdDocAntPap104VO)idDocAntPapList[j];

                            var tempItem2 = (CTeFullOriginalDocument104VO)tempItem.Clone();
                            allItems.Add(tempItem2);

                            tempItem2.OriginalDocument.idDocAnt.Add(((CTeIdDocAnt104VO)emiDocAntList[i]).Clone());
                            ((CTeIdDocAnt104VO)tempItem2.OriginalDocument.idDocAnt[0]).idDocAntPap.Add(idDocAntPap);
                        }

                        emiDocAnt.idDocAntPap.Add(idDocAntPapList[0]);
                    }

                    // Added only after the splitting above, so the copies cloned from tempItem do
                    // not also carry this emitter.
                    if (i > 0)
                        tempItem.OriginalDocument.idDocAnt.Add(emiDocAnt);
                }

                // The original entry ends up with the first emitter, already trimmed to its first
                // element or paper entry.
                actualItem.idDocAnt.Add(emiDocAntList[0]);
            }
        }

        private void ClearActualItemValues(CTeOriginalDocument104VO actualItem)
        {
            actualItem.CPF = "";
            actualItem.CNPJ = "";
            actualItem.IE = "";
            actualItem.UF = "";
        }

        /// <summary>
        /// With Subcontratacao and hideRemDocuments, only emiDocAnt entries are used and the rem
        /// kind stays None. Otherwise emiDocAnt entries are combined with the first rem kind the
        /// text search finds, checked in the order infNF, infNFe, infOutros.
        /// </summary>
        private void GetOriginalDocumentType(string xml)
        {
            _remetenteDocumentType = RemetenteDocumentTypeEnum.None;

            if (_tpServ == CTeTpServEnum.Subcontratacao && _hideRemDocuments)
            {
                _originalDocumentType = OriginalDocumentTypeEnum.EmiDocAnt;
                return;
            }
            else
            {
                _originalDocumentType = OriginalDocumentTypeEnum.EmiDocAntERemetente;
            }

            // The search runs on the serialized text and includes the closing bracket, so
            // "<infNF>" does not match "<infNFe>".
            if (xml.IndexOf("<infNF>") > -1)
            {
                _remetenteDocumentType = RemetenteDocumentTypeEnum.InfNF;
            }
            else if (xml.IndexOf("<infNFe>") > -1)
            {
                _remetenteDocumentType = RemetenteDocumentTypeEnum.InfNFe;
            }
            else if (xml.IndexOf("<infOutros>") > -1)
            {
                _remetenteDocumentType = RemetenteDocumentTypeEnum.InfOutros;
            }
        }

        /// <summary>
        /// Writes the next page of at most maxOccurs entries and returns true while entries remain.
        /// Example: with 12 entries and maxOccurs 5, calls write indexes 0-4, 5-9 and 10-11 and
        /// return true, true, false; each entry is written with its page-relative index.
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            var maxElements = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            var itemsInFirstPage = 0;

            for (var index = startIndex; index < maxElements + startIndex; index++)
            {
                if (index < allItems.Count)
                {
                    itemsInFirstPage++;

                    var currentObject = allItems[index];

                    var item = currentObject.OriginalDocument;

                    switch (_originalDocumentType)
                    {
                        case OriginalDocumentTypeEnum.EmiDocAnt:
                            ProcessGenerateType(item.GetType(), string.Empty, "emiDocAnt", item, sb, index - startIndex);
                            break;
                        case OriginalDocumentTypeEnum.EmiDocAntERemetente:
                            // Entries without emitters, read from rem children, are skipped here
                            // and written by the block below under the rem tag.
                            if (item.idDocAnt.Count > 0)
                            {
                                ProcessGenerateType(item.GetType(), string.Empty, "emiDocAnt", item, sb, index - startIndex);
                            }
                            break;
                        case OriginalDocumentTypeEnum.InfNF:
                            ProcessGenerateType(item.GetType(), string.Empty, "infNF", item, sb, index - startIndex);
                            break;
                        case OriginalDocumentTypeEnum.InfNFe:
                            ProcessGenerateType(item.GetType(), string.Empty, "infNFe", item, sb, index - startIndex);
                            break;
                        case OriginalDocumentTypeEnum.InfOutros:
                            ProcessGenerateType(item.GetType(), string.Empty, "infOutros", item, sb, index - startIndex);
                            break;
                    }

                    if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente && item.idDocAnt.Count == 0)
                    {
                        switch (_remetenteDocumentType)
                        {
                            case RemetenteDocumentTypeEnum.InfNF:
                                ProcessGenerateType(item.GetType(), string.Empty, "infNF", item, sb, index - startIndex);
                                break;
                            case RemetenteDocumentTypeEnum.InfNFe:
                                ProcessGenerateType(item.GetType(), string.Empty, "infNFe", item, sb, index - startIndex);
                                break;
                            case RemetenteDocumentTypeEnum.InfOutros:
                                ProcessGenerateType(item.GetType(), string.Empty, "infOutros", item, sb, index - startIndex);
                                break;
                        }
                    }

                    // Additional fields share the entry's page-relative index.
                    foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AdditionalField additional in currentObject.Additionals)
                    {
                        var dotIndex = additional.Name.IndexOf(".");
                        // Keeps only the part before the first dot; a name without a dot is left
                        // as it is. The name is changed on the stored
                        // object, so a second pass sees the shortened value.
                        if (dotIndex > -1)
                            additional.Name = additional.Name.Substring(0, dotIndex);

                        GetRegisterValue(sb, additional.Name, additional.Value, index - startIndex);
                    }
                }
            }

            // Advances by the full maxOccurs even when the last page holds fewer entries.
            startIndex += maxOccurs;

            //Caso tenha verso e mais itens
            if (maxItemsInFirstPageDuplex > 0 && itemsInFirstPage > maxItemsInFirstPageDuplex)
            {
                // Written with index -1 when the page holds more entries than fit on the front of
                // a duplex sheet, for example 6 written with a limit of 4; a limit of 0 turns this
                // off.
                GetRegisterValue(sb, "MSG_CONTINUA_DOCORIG", "CONTINUA NO VERSO", -1);
            }

            return allItems.Count > startIndex;
        }
    }
}
