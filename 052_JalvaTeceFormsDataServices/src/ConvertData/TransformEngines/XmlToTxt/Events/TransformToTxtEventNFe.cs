/*
 * Converts an NFe event XML document into semicolon-delimited text lines. Static tables, built
 * once in the static constructor, map element paths (two or three dot-separated names) to numeric
 * code strings. They also list choice paths, field exceptions and new-line exceptions, which the
 * overrides pass to the base class. ConvertXmlToTxt rebuilds a procEventoNFe root from the evento
 * version, the infEvento element and retEvento, then deserializes it into NfeProcEventoNFeVO. For
 * event type 110750 it clears empty conciliation groups before writing headers and calling the
 * inherited ProcessField.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events
{
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// Concrete engine for NFe events. Like the CTe engine, it supplies only tables and
    /// ConvertXmlToTxt, plus one private adjustment step.
    /// </summary>
    public class TransformToTxtEventNFe : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Keys are element paths and values are four- or five-digit codes. Most detEvento variants
        /// share the prefix "infEvento.detEvento." and differ only in the last name.
        /// </summary>
        private static IDictionary<string, string> _lineMapping;
        private static List<string> _choiceLineMapping;
        private static List<string> _fieldException;
        /// <summary>
        /// Filled with two keys; _abFields is never filled, so ABFields is empty.
        /// </summary>
        private static List<string> _newLinesException;
        private static Dictionary<string, int> _abFields;

        public override IDictionary<string, string> LineMapping => _lineMapping;

        public override List<string> ChoiceLineMapping => _choiceLineMapping;

        public override List<string> FieldException => _fieldException;

        public override List<string> NewLineException => _newLinesException;

        public override Dictionary<string, int> ABFields => _abFields;

        /// <summary>
        /// Runs once, before first use of the type; every instance then shares the same tables.
        /// </summary>
        static TransformToTxtEventNFe()
        {
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();
            MapLines();
        }

        /// <summary>
        /// The map is written by indexer, so a repeated key keeps the value of its last assignment.
        /// The lists grow on every call.
        /// </summary>
        public static void MapLines()
        {
            // Codes here are four digits, e.g. 2000 for evento and 2100 for infEvento, except
            // retEvento.infEvento, which uses 40000.
            _lineMapping["procEventoNFe.evento"] = "2000";
            _lineMapping["evento.infEvento"] = "2100";
            _lineMapping["infEvento.detEvento.CCe"] = "3000";
            _lineMapping["infEvento.detEvento.Cancellation"] = "3100";
            _lineMapping["infEvento.detEvento.OperationConfirm"] = "3200";
            _lineMapping["infEvento.detEvento.OperationKnowledge"] = "3300";
            _lineMapping["infEvento.detEvento.OperationUnknown"] = "3400";
            _lineMapping["infEvento.detEvento.OperationNotConfirmed"] = "3500";
            _lineMapping["infEvento.detEvento.NFeExtension"] = "3600";
            _lineMapping["detEvento.itemPedido"] = "3610";
            _lineMapping["infEvento.detEvento.NFeCancelExtension"] = "3700";
            _lineMapping["infEvento.detEvento.NFeInterestedPlayer"] = "3800";
            _lineMapping["infEvento.detEvento.NFeDeliveryReceipt"] = "3900";
            _lineMapping["infEvento.detEvento.NFeCancelOfDeliveryReceipt"] = "4000";
            _lineMapping["infEvento.detEvento.NFeDeliveryReceipt"] = "3900";
            _lineMapping["infEvento.detEvento.NFeCancelOfDeliveryReceipt"] = "4000";
            _lineMapping["infEvento.detEvento.NFeEnvFisco"] = "4700";
            _lineMapping["infEvento.detEvento.NFeFinancialConciliation"] = "4100";
            _lineMapping["detEvento.conciliationDetailing"] = "4110";
            _lineMapping["conciliationDetailing.detailingEstablishment"] = "4111";
            _lineMapping["conciliationDetailing.detailingReceiver"] = "4112";
            _lineMapping["infEvento.detEvento.NFeCancelFinancialConciliation"] = "4200";
            _lineMapping["respPedido.itemPedido"] = "4150";
            _lineMapping["detEvento.respCancPedido"] = "4200";
            _lineMapping["infEvento.detEvento.NFeInsucess"] = "4300";
            _lineMapping["infEvento.detEvento.NFeCancelInsucess"] = "4400";
            _lineMapping["infEvento.detEvento.Averbation"] = "5000";
            _lineMapping["detEvento.itensAverbados"] = "5100";
            _lineMapping["enquad.cEnq"] = "5105";
            _lineMapping["infEvento.detEvento.NFeEffectivePayment"] = "4500";
            _lineMapping["infEvento.detEvento.NFePresumedCreditAppropriation"] = "4600";
            _lineMapping["NFePresumedCreditAppropriation.gCredPresOper"] = "4610";
            _lineMapping["gCredPresOper.gIBSCredPres"] = "4613";
            _lineMapping["gCredPresOper.gCBSCredPres"] = "4616";
            _lineMapping["infEvento.detEvento.NFeItemImmobilization"] = "4800";
            _lineMapping["NFeItemImmobilization.gImobilizacao"] = "4810";
            // Three-part keys such as NFeItemImmobilization.gImobilizacao.gControleEstoque nest
            // one level deeper than the two-part gImobilizacao key (4810 vs 4813).
            _lineMapping["NFeItemImmobilization.gImobilizacao.gControleEstoque"] = "4813";
            _lineMapping["infEvento.detEvento.NFeFuelCreditAppropriation"] = "4900";
            _lineMapping["NFeFuelCreditAppropriation.gConsumoComb"] = "4910";
            _lineMapping["NFeFuelCreditAppropriation.gConsumoComb.gControleEstoque"] = "4913";
            _lineMapping["infEvento.detEvento.NFeDependentActivityCreditAppropriation"] = "5200";
            _lineMapping["NFeDependentActivityCreditAppropriation.gCredito"] = "5210";
            _lineMapping["infEvento.detEvento.NFeIBSTransfer"] = "5300";
            _lineMapping["infEvento.detEvento.NFeCBSTransfer"] = "5400";
            _lineMapping["infEvento.detEvento.NFeLossOrTheftEventByAcquirer"] = "5500";
            _lineMapping["NFeLossOrTheftEventByAcquirer.gPerecimento"] = "5510";
            _lineMapping["NFeLossOrTheftEventByAcquirer.gPerecimento.gControleEstoque"] = "5513";
            _lineMapping["infEvento.detEvento.NFeDebitAcceptanceByCreditNote"] = "5600";
            _lineMapping["infEvento.detEvento.NFeGenericCancellationEvent"] = "5700";
            _lineMapping["infEvento.detEvento.NFeIBSTransferFisco"] = "5800";
            _lineMapping["NFeIBSTransferFisco.gConsumo"] = "5810";
            _lineMapping["NFeIBSTransferFisco.gConsumo.gControleEstoque"] = "5813";
            _lineMapping["infEvento.detEvento.NFeCBSTransferFisco"] = "5900";
            _lineMapping["infEvento.detEvento.NFeImportALCZFM"] = "6000";
            _lineMapping["NFeImportALCZFM.gConsumo"] = "6010";
            _lineMapping["NFeImportALCZFM.gConsumo.gControleEstoque"] = "6013";
            _lineMapping["infEvento.detEvento.NFeLossOrTheftEventBySupplier"] = "6100";
            _lineMapping["NFeLossOrTheftEventBySupplier.gPerecimento"] = "6110";
            _lineMapping["NFeLossOrTheftEventBySupplier.gPerecimento.gControleEstoque"] = "6113";
            _lineMapping["infEvento.detEvento.NFeNoSupplyWithAdvancePayment"] = "6200";
            _lineMapping["NFeNoSupplyWithAdvancePayment.gItemNaoFornecido"] = "6210";
            _lineMapping["gItemNaoFornecido.gControleEstoque"] = "6213";
            _lineMapping["infEvento.detEvento.NFeUpdateEstimatedDeliveryDate"] = "6300";
            _lineMapping["infEvento.detEvento.NFeEvVincPgto"] = "6400";
            _lineMapping["retEvento.infEvento"] = "40000";

            // The four choice keys are sender and destination identifier pairs under infEvento.
            // infEvento.CPF and infEvento.CNPJ are also listed as field exceptions below.
            _choiceLineMapping.Add("infEvento.CNPJ");
            _choiceLineMapping.Add("infEvento.CPF");
            _choiceLineMapping.Add("infEvento.CNPJDest");
            _choiceLineMapping.Add("infEvento.CPFDest");

            // Most entries name Line or LineNumber members of various groups, plus a few version,
            // tpOperacao and xCondUso fields.
            _fieldException.Add("procEventoNFe.versao");
            _fieldException.Add("evento.LineNumber");
            _fieldException.Add("evento.Line");
            _fieldException.Add("evento.tpOperacao");
            _fieldException.Add("infEvento.LineNumber");
            _fieldException.Add("infEvento.Line");
            _fieldException.Add("infEvento.CPF");
            _fieldException.Add("infEvento.CNPJ");
            _fieldException.Add("retEvento.versao");
            _fieldException.Add("detEvento.Line");
            _fieldException.Add("detEvento.LineNumber");
            _fieldException.Add("detEvento.xCondUso");
            _fieldException.Add("respPedido.Line");
            _fieldException.Add("respPedido.LineNumber");
            _fieldException.Add("conciliationDetailing.detailingReceiver.Line");
            _fieldException.Add("conciliationDetailing.detailingReceiver.LineNumber");
            _fieldException.Add("respCancPedido.Line");
            _fieldException.Add("respCancPedido.LineNumber");
            _fieldException.Add("itemPedido.Line");
            _fieldException.Add("itemPedido.LineNumber");
            _fieldException.Add("gPgto.Line");
            _fieldException.Add("gPgto.LineNumber");

            // The only two new-line exceptions, and both also appear in _fieldException.
            _newLinesException.Add("conciliationDetailing.detailingReceiver.Line");
            _newLinesException.Add("conciliationDetailing.detailingReceiver.LineNumber");
        }

        /// <summary>
        /// Parses, rebuilds a procEventoNFe root, deserializes it, adjusts event 110750, then
        /// writes two header records and the ProcessField output.
        /// </summary>
        public override string ConvertXmlToTxt(string xml)
        {
            var doc = XDocument.Parse(xml);

            // The null-conditional short-circuits the whole chain: with no evento element,
            // infEventoVersao is null. The header then reads "0000;;EVENTO;" and the rebuilt
            // evento gets versao="".
            var infEventoVersao = doc.FindElement("evento")?.FindAttribute("versao").ValueOrDefault();

            var NfeinfEvento = doc.FindElement("infEvento")?.ToString();
            var retEvento = doc.FindElement("retEvento")?.ToString();

            // Only infEvento is copied into the new evento element, so any other children of the
            // original evento are left out. retEvento follows as a sibling.
            xml = $"<procEventoNFe xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><evento versao=\"{infEventoVersao}\">{NfeinfEvento}</evento>{retEvento}</procEventoNFe>";

            var vo = (XmlData.DocumentObjects.Events.NFe.NfeProcEventoNFeVO)xml.Deserialize(typeof(XmlData.DocumentObjects.Events.NFe.NfeProcEventoNFeVO));

            // The as-cast gives null if infEvento is another type. tpevento is then null and
            // AdjustProcEventoNFeVO changes nothing.
            var infEvento = vo.evento.infEvento as XmlData.DocumentObjects.Events.NFe.NFeInfEvento;

            var tpevento = infEvento?.tpEvento;

            // This must run before ProcessField, because it changes the object graph that
            // ProcessField walks.
            AdjustProcEventoNFeVO(infEvento, tpevento);

            StringBuilder builder = new StringBuilder();

            // Unlike the CTe headers, no line break follows "1000;000000000000001;", so
            // ProcessField output starts on that line.
            builder.Append("0000;" + infEventoVersao + ";EVENTO;");
            builder.AppendLine();
            builder.Append("1000;000000000000001;");

            this.ProcessField(typeof(XmlData.DocumentObjects.Events.NFe.NfeProcEventoNFeVO), "procEventoNFe", string.Empty, string.Empty, vo, builder);

            var result = builder.ToString();

            // result already holds its own copy, so clearing the builder afterwards is harmless.
            builder.Length = 0;
            builder = null;

            return result;
        }

        /// <summary>
        /// Only acts when tpevento is exactly "110750" and detEvento is a
        /// DetEventoNFeFinancialConciliation. Other events, or a null evento, pass through
        /// untouched. In each DetEventoNFeConciliationDetailing item, it nulls
        /// detailingEstablishment when cnpjPag is null and detailingReceiver when CNPJReceb is
        /// null. Those groups are then absent rather than present but empty. For example, an item
        /// with detailingEstablishment.cnpjPag = null and detailingReceiver.CNPJReceb set keeps
        /// only detailingReceiver. An already-null group gives null through ?., compares equal to
        /// null, and is simply set to null again.
        /// </summary>
        private static void AdjustProcEventoNFeVO(XmlData.DocumentObjects.Events.NFe.NFeInfEvento evento, string tpevento)
        {
            if (tpevento?.Equals("110750") == true)
            {
                if (evento?.detEvento is XmlData.DocumentObjects.Events.NFe.DetEventoNFeFinancialConciliation detEvento)
                    foreach (var item in detEvento.conciliationDetailing)
                    {
                        // Items of any other type in conciliationDetailing are skipped unchanged.
                        if (item is XmlData.DocumentObjects.Events.NFe.DetEventoNFeConciliationDetailing detailing)
                        {
                            if (detailing.detailingEstablishment?.cnpjPag == null)
                                detailing.detailingEstablishment = null;

                            if (detailing.detailingReceiver?.CNPJReceb == null)
                                detailing.detailingReceiver = null;
                        }
                    }
            }
        }
    }
}
