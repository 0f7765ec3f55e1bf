/*
 * Builds an EnvEvento object graph for NFe events from lines of delimited text. Each line is split
 * by Separator and routed on its first field, a numeric record code. Header codes fill the
 * envelope. '2000' starts a new EventoNFe and '2100' gives it an NFeInfEvento. Codes from '3000'
 * to '6400' set that event's detEvento, and child and grandchild codes attach to the latest parent
 * object through ArrayList properties, so a line only works after the line that creates its parent
 * in the same event. Problems go into the caller's listError instead of being thrown, and
 * ProcessLinhaGenerica performs the same attach steps from a table of DetEventoConfig entries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Event
{

    /// <summary>
    /// Separator and ProcessGenerateType are not declared in this class and are called unqualified,
    /// so they come from AbstractTransformToXmlEvent. The record objects built below are handed to
    /// ProcessGenerateType together with the split fields, the 1-based line number and the
    /// removeEmptySpaces flag.
    /// </summary>
    public class ConvertNFeEvent : AbstractTransformToXmlEvent
    {
        public void ConvertTxtToEventVO(string[] lines, EnvEvento envEvento, List<TransformError> listError, bool removeEmptySpaces)
        {
            // Placeholder used until the first '2000' line arrives. The '2000' branch keeps it
            // only if something has given it an infEvento, so in a normal input it is dropped when
            // the first real event starts.
            var @event = new EventoNFe();
            // 1-based number of the line being read. It is reported in errors and stored as
            // LineNumber on the records built. It is advanced at the bottom of the loop, after the
            // try block, so a line that raises an exception still counts, while a line skipped by
            // the continue below does not.
            var linhaEventoIndex = 1;

            foreach (var line in lines)
            {
                // Field 0 is the record code that picks the case, and the values start at index 1.
                // The minimum lengths tested below include the code, so a test of spl.Length >= 3
                // means the code plus two values.
                string[] spl = line.Split(Separator);

                if (spl.Length == 0)
                    continue;

                // An exception thrown inside any case, such as a cast or member access on a parent
                // the current event does not have, goes to the catch below. It becomes a
                // TransformError for this line, and the loop moves on to the next line.
                try
                {
                    // There is no default branch. A line whose code matches no case is ignored
                    // without an error and only advances the line counter.
                    switch (spl[0])
                    {
                        // Envelope header. The record is populated and put on envEvento only when
                        // the line has at least three fields. A short line leaves envEvento
                        // unchanged and records an error.
                        case "0000":
                            var cabEvento = new CabecalhoEvento();
                            cabEvento.Line = "0000";
                            cabEvento.LineNumber = linhaEventoIndex.ToString();

                            if (spl.Length >= 3)
                            {
                                // After ProcessGenerateType has run on cabEvento, its tpOperacao
                                // and versao are copied onto the envelope itself. If the input
                                // repeats '0000', these envelope values come from the last valid
                                // one.
                                ProcessGenerateType(cabEvento, spl, linhaEventoIndex, removeEmptySpaces);
                                envEvento.CabEvento = new CabecalhoEvento();
                                envEvento.CabEvento = cabEvento;
                                envEvento.tpOperacao = cabEvento.tpOperacao;
                                envEvento.versao = cabEvento.versao;
                            }
                            else
                            {
                                // This error names the envelope as the element and leaves the
                                // field name empty.
                                var error = new TransformError(linhaEventoIndex, spl[0], nameof(envEvento), String.Empty, "Linha '0000' deve possuir 3 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Batch header with the same shape as '0000'. Two fields are enough here,
                        // and only idLote is copied onto envEvento after the record is populated.
                        case "1000":
                            var cabLoteEvento = new CabecalhoLoteEvento();
                            cabLoteEvento.Line = "1000";
                            cabLoteEvento.LineNumber = linhaEventoIndex.ToString();

                            if (spl.Length >= 2)
                            {
                                ProcessGenerateType(cabLoteEvento, spl, linhaEventoIndex, removeEmptySpaces);
                                envEvento.CabLoteEvento = new CabecalhoLoteEvento();
                                envEvento.CabLoteEvento = cabLoteEvento;
                                envEvento.idLote = cabLoteEvento.idLote;
                            }
                            else
                            {
                                // Unlike the '0000' error, this one names idLote as the field in
                                // question.
                                var error = new TransformError(linhaEventoIndex, spl[0], nameof(envEvento), "idLote", "Linha '1000' deve possuir 2 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Starts a new event. The previous event is closed first by moving it into
                        // listEvento, and then a fresh EventoNFe replaces @event, so the detail
                        // lines that follow apply to the new event until the next '2000'.
                        case "2000":
                            // The list is created here when it is absent, and it is also replaced
                            // when it is empty. A list passed in with no items is swapped for a
                            // new ArrayList, while a list that already holds events is kept and
                            // added to.
                            if (envEvento.listEvento == null || envEvento.listEvento.Count == 0)
                            {
                                envEvento.listEvento = new ArrayList();
                            }

                            // The outgoing event is kept only if it has an infEvento and is not
                            // already in the list; the Contains test matters because a short
                            // detail line may have added it already. Trace for 0000, 1000, 2000,
                            // 2100, 3100, 2000, 2100, 3000: at the first '2000' the placeholder
                            // has no infEvento and is dropped. At the second '2000' the first
                            // event is added, and the last event is added after the loop, giving
                            // two events.
                            if (@event.infEvento != null && !envEvento.listEvento.Contains(@event))
                            {
                                envEvento.listEvento.Add(@event);
                            }

                            // From here on @event refers to the new object. The old event survives
                            // only through listEvento, so an event not added above is discarded.
                            @event = new EventoNFe();
                            @event.Line = "2000";
                            @event.LineNumber = linhaEventoIndex.ToString();

                            // A short '2000' line still leaves the new event as current, with only
                            // Line and LineNumber set, so the lines that follow keep attaching to
                            // it.
                            if (spl.Length >= 2)
                            {
                                ProcessGenerateType(@event, spl, linhaEventoIndex, removeEmptySpaces);
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "evento", String.Empty, "Linha '2000' deve possuir 2 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Gives the current event its NFeInfEvento. The object is created and
                        // assigned before the field count is checked, so even a short line
                        // replaces any earlier infEvento with a nearly empty one. That non-null
                        // infEvento is what makes the next '2000' keep the event.
                        case "2100":
                            @event.infEvento = new NFeInfEvento();
                            (@event.infEvento as NFeInfEvento).Line = "2100";
                            (@event.infEvento as NFeInfEvento).LineNumber = linhaEventoIndex.ToString();

                            // Ten fields means the code plus nine values.
                            if (spl.Length >= 10)
                            {
                                ProcessGenerateType(@event.infEvento, spl, linhaEventoIndex, removeEmptySpaces);
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "infEvento", String.Empty, "Linha '2100' deve possuir 10 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Detail record for the current event; the detail cases from here to
                        // '6400' follow one shape. The record gets Line and LineNumber, is
                        // populated only when the line is long enough, and is then set as
                        // infEvento.detEvento, which replaces any detail set by an earlier line of
                        // the same event.
                        case "3000":
                            var detEventoNFeCCe = new DetEventoNFeCCe();
                            detEventoNFeCCe.Line = "3000";
                            detEventoNFeCCe.LineNumber = linhaEventoIndex.ToString();

                            if (spl.Length >= 4)
                            {
                                // If no '2100' has run for this event, the as-cast yields null and
                                // the assignment on the next line throws. The catch then records
                                // the exception message for this line.
                                ProcessGenerateType(detEventoNFeCCe, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeCCe;
                            }
                            else
                            {
                                // When a detail line is too short, the current event is added to
                                // listEvento right away. The next "2000", or the end of the input,
                                // sees it is already there and does not add it again.
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3000' deve possuir 4 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Same shape as '3000' with a five-field minimum. A short line puts the
                        // current event into listEvento early, records an error and leaves
                        // detEvento as it was.
                        case "3100":
                            var detEventoNFeCancelamento = new DetEventoNFeCancelamento();
                            detEventoNFeCancelamento.Line = "3100";
                            detEventoNFeCancelamento.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeCancelamento, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeCancelamento;
                            }
                            else
                            {
                                // If no '2000' line has created listEvento yet, this Add throws,
                                // and the catch records the message in place of the field-count
                                // error below.
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3100' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;
                        // '3200' and '3300' each need only three fields, the code and two values.
                        case "3200":
                            var detEventoNFeOperationConfirm = new DetEventoNFeOperationConfirm();
                            detEventoNFeOperationConfirm.Line = "3200";
                            detEventoNFeOperationConfirm.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 3)
                            {
                                ProcessGenerateType(detEventoNFeOperationConfirm, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeOperationConfirm;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3200' deve possuir 3 campos.");
                                listError.Add(error);
                            }
                            break;
                        case "3300":
                            var detEventoNFeOperationKnowledge = new DetEventoNFeOperationKnowledge();
                            detEventoNFeOperationKnowledge.Line = "3300";
                            detEventoNFeOperationKnowledge.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 3)
                            {
                                ProcessGenerateType(detEventoNFeOperationKnowledge, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeOperationKnowledge;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3300' deve possuir 3 campos.");
                                listError.Add(error);
                            }
                            break;
                        // '3400' needs four fields: the code and three values.
                        case "3400":
                            var detEventoNFeOperationUnknown = new DetEventoNFeOperationUnknown();
                            detEventoNFeOperationUnknown.Line = "3400";
                            detEventoNFeOperationUnknown.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 4)
                            {
                                ProcessGenerateType(detEventoNFeOperationUnknown, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeOperationUnknown;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3400' deve possuir 4 campos.");
                                listError.Add(error);
                            }
                            break;
                        // '3500' needs four fields, the same as '3400'.
                        case "3500":
                            var detEventoNFeOperationNotConfirmed = new DetEventoNFeOperationNotConfirmed();
                            detEventoNFeOperationNotConfirmed.Line = "3500";
                            detEventoNFeOperationNotConfirmed.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 4)
                            {
                                ProcessGenerateType(detEventoNFeOperationNotConfirmed, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeOperationNotConfirmed;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3500' deve possuir 4 campos.");
                                listError.Add(error);
                            }
                            break;
                        // The detail set here is the parent that '3610' item lines look up. A
                        // '3610' line must therefore come after this line within the same event.
                        case "3600":
                            var detEventoNFeExtension = new DetEventoNFeExtension();
                            detEventoNFeExtension.Line = "3600";
                            detEventoNFeExtension.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 3)
                            {
                                ProcessGenerateType(detEventoNFeExtension, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeExtension;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3600' deve possuir 3 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Appends an order item to the itemPedido list of the current
                        // DetEventoNFeExtension. The list is created on first use, before the
                        // field count is checked, so even a short first item line leaves an empty
                        // list in place.
                        case "3610":
                            var detEventoNFeExtensionOrderItem = new DetEventoNFeExtensionOrderItem();

                            // When detEvento is not a DetEventoNFeExtension, or is missing, the
                            // as-cast yields null and reading itemPedido throws. The catch turns
                            // that into an error for this line.
                            if ((((@event.infEvento as NFeInfEvento).detEvento as DetEventoNFeExtension).itemPedido) == null)
                            {
                                (((@event.infEvento as NFeInfEvento).detEvento as DetEventoNFeExtension).itemPedido) = new ArrayList();
                            }

                            detEventoNFeExtensionOrderItem.Line = "3610";
                            detEventoNFeExtensionOrderItem.LineNumber = linhaEventoIndex.ToString();

                            // A short item line records an error but, unlike the detail lines,
                            // does not add the event to listEvento.
                            if (spl.Length >= 3)
                            {
                                ProcessGenerateType(detEventoNFeExtensionOrderItem, spl, linhaEventoIndex, removeEmptySpaces);
                                (((@event.infEvento as NFeInfEvento).detEvento as DetEventoNFeExtension).itemPedido as ArrayList).Add(detEventoNFeExtensionOrderItem);
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "itemPedido", String.Empty, "Linha '3610' deve possuir 3 campos.");
                                listError.Add(error);
                            }

                            break;
                        // '3700' needs five fields.
                        case "3700":
                            var detEventoNFeCancelExtension = new DetEventoNFeCancelExtension();
                            detEventoNFeCancelExtension.Line = "3700";
                            detEventoNFeCancelExtension.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeCancelExtension, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeCancelExtension;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3700' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Needs seven fields because the seventh field, spl[6], is read directly
                        // further down.
                        case "3800":
                            var detEventoNFeInterestedPlayer = new DetEventoNFeInterestedPlayer();
                            detEventoNFeInterestedPlayer.Line = "3800";
                            detEventoNFeInterestedPlayer.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 7)
                            {
                                ProcessGenerateType(detEventoNFeInterestedPlayer, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeInterestedPlayer;
                                // autXml is created only when it is absent, so an object
                                // ProcessGenerateType may already have set is kept and only its
                                // CpfCnpj is overwritten. Example: for '3800|v1|v2|v3|v4|v5|v6',
                                // spl has length 7 and CpfCnpj becomes 'v6'.
                                if ((((@event.infEvento as NFeInfEvento).detEvento as DetEventoNFeInterestedPlayer).autXml) == null)
                                {
                                    (((@event.infEvento as NFeInfEvento).detEvento as DetEventoNFeInterestedPlayer).autXml) = new AutXml();
                                }
                                (((@event.infEvento as NFeInfEvento).detEvento as DetEventoNFeInterestedPlayer).autXml).CpfCnpj = spl[6];
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3800' deve possuir 7 campos.");
                                listError.Add(error);
                            }
                            break;
                        // '3900' needs twelve fields: the code plus eleven values.
                        case "3900":
                            var detEventoNFeDeliveryReceipt = new DetEventoNFeDeliveryReceipt();
                            detEventoNFeDeliveryReceipt.Line = "3900";
                            detEventoNFeDeliveryReceipt.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 12)
                            {
                                ProcessGenerateType(detEventoNFeDeliveryReceipt, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeDeliveryReceipt;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '3900' deve possuir 12 campos.");
                                listError.Add(error);
                            }
                            break;
                        // '4000' needs seven fields.
                        case "4000":
                            var detEventoNFeCancelOfDeliveryReceipt = new DetEventoNFeCancelOfDeliveryReceipt();
                            detEventoNFeCancelOfDeliveryReceipt.Line = "4000";
                            detEventoNFeCancelOfDeliveryReceipt.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 7)
                            {
                                ProcessGenerateType(detEventoNFeCancelOfDeliveryReceipt, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeCancelOfDeliveryReceipt;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4000' deve possuir 7 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Sets the parent for '4110' conciliation lines, which are added to this
                        // detail's conciliationDetailing list.
                        case "4100":
                            var detEventoNFeFinancialConciliation = new DetEventoNFeFinancialConciliation();
                            detEventoNFeFinancialConciliation.Line = "4100";
                            detEventoNFeFinancialConciliation.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 4)
                            {
                                ProcessGenerateType(detEventoNFeFinancialConciliation, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeFinancialConciliation;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4100' deve possuir 4 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Adds one conciliation row to the current
                        // DetEventoNFeFinancialConciliation. The row's establishment and receiver
                        // start as null and are filled later by '4111' and '4112' lines, which act
                        // on the most recently added row.
                        case "4110":
                            var detEventoNFeConciliationDetailng = new DetEventoNFeConciliationDetailing();
                            detEventoNFeConciliationDetailng.detailingEstablishment = null;
                            detEventoNFeConciliationDetailng.detailingReceiver = null;
                            TransformError error4110;

                            // This tests only that some detEvento exists. If detEvento is of
                            // another type, the as-cast yields null, the null-conditional read
                            // reports null, and the assignment that follows dereferences null and
                            // throws into the catch.
                            if ((@event.infEvento as NFeInfEvento)?.detEvento != null)
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFinancialConciliation)
                                    ?.conciliationDetailing == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFinancialConciliation)
                                    .conciliationDetailing = new ArrayList();
                                }

                                // Five fields are required, with the code counted among them.
                                if (spl.Length >= 5)
                                {
                                    ProcessGenerateType(detEventoNFeConciliationDetailng, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFinancialConciliation)
                                    .conciliationDetailing.Add(detEventoNFeConciliationDetailng);

                                }
                                else
                                {
                                    error4110 = new TransformError(linhaEventoIndex, spl[0], "detPag", string.Empty, "Linha '4110' deve possuir 4 campos.");
                                    listError.Add(error4110);
                                }
                            }
                            else
                            {
                                // Reached when the event has no detEvento at all, for example when
                                // '4100' was too short or never appeared.
                                var error = new TransformError(linhaEventoIndex, spl[0], "detPag", string.Empty, "Linha '4110' somente deve ser informada após 4100 estiver válida");
                                listError.Add(error);
                            }
                            break;
                        // Fills the establishment of the last row added by '4110'. Rows are
                        // matched only by position, so a '4111' belongs to the nearest preceding
                        // valid '4110' of the same event.
                        case "4111":

                            var detEventoNFeConciliationDetailngEstablishment1 = new DetEventoNFeConciliationDetailingEstablishment();
                            // The chain of as-casts and ?. operators makes this null whenever the
                            // event lacks an infEvento, a detEvento of the conciliation type or
                            // the list itself. All of those cases go to the else branch below.
                            ArrayList conciliationDetailing = ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFinancialConciliation)?.conciliationDetailing;
                            DetEventoNFeConciliationDetailing lastItem;
                            TransformError error4111;
                            if (conciliationDetailing != null && conciliationDetailing.Count > 0)
                            {
                                lastItem = conciliationDetailing[conciliationDetailing.Count - 1] as DetEventoNFeConciliationDetailing;

                                // An empty establishment is put in place before the length check,
                                // so a short line still leaves the row with a blank establishment
                                // object. A valid line replaces it with the populated one.
                                if (lastItem.detailingEstablishment == null)
                                {
                                    lastItem.detailingEstablishment = new DetEventoNFeConciliationDetailingEstablishment();
                                }

                                if (spl.Length >= 4)
                                {
                                    ProcessGenerateType(detEventoNFeConciliationDetailngEstablishment1, spl, linhaEventoIndex, removeEmptySpaces);

                                    // A second '4111' for the same row replaces the first
                                    // establishment instead of adding another.
                                    lastItem.detailingEstablishment = detEventoNFeConciliationDetailngEstablishment1;
                                }
                                else
                                {
                                    error4111 = new TransformError(linhaEventoIndex, spl[0], "estabelecimento", string.Empty, "Linha '4111' deve possuir 4 campos.");
                                    listError.Add(error4111);
                                }
                            }
                            else
                            {
                                error4111 = new TransformError(linhaEventoIndex, spl[0], "estabelecimento", string.Empty, "Linha '4111' só deve ser informada quando a linha 4110 estiver válida.");
                                listError.Add(error4111);
                            }
                            break;
                        // Same handling as '4111', but for the receiver of the last conciliation
                        // row, with a three-field minimum.
                        case "4112":
                            var detEventoNFeConciliationDetailngReceiver1 = new DetEventoNFeConciliationDetailinReceiver();
                            ArrayList conciliationDetailing1 = ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFinancialConciliation)?.conciliationDetailing;
                            DetEventoNFeConciliationDetailing lastItem1;
                            TransformError error1;
                            if (conciliationDetailing1 != null && conciliationDetailing1.Count > 0)
                            {
                                lastItem1 = conciliationDetailing1[conciliationDetailing1.Count - 1] as DetEventoNFeConciliationDetailing;

                                // As with the establishment, a blank receiver is put in place
                                // before the length test, so a short line still leaves one on the
                                // row.
                                if (lastItem1.detailingReceiver == null)
                                {
                                    lastItem1.detailingReceiver = new DetEventoNFeConciliationDetailinReceiver();
                                }

                                if (spl.Length >= 3)
                                {
                                    ProcessGenerateType(detEventoNFeConciliationDetailngReceiver1, spl, linhaEventoIndex, removeEmptySpaces);

                                    lastItem1.detailingReceiver = detEventoNFeConciliationDetailngReceiver1;
                                }
                                else
                                {
                                    error1 = new TransformError(linhaEventoIndex, spl[0], "estabelecimento", string.Empty, "Linha '4112' deve possuir 4 campos.");
                                    listError.Add(error1);
                                }
                            }
                            else
                            {
                                error1 = new TransformError(linhaEventoIndex, spl[0], "estabelecimento", string.Empty, "Linha '4112' só deve ser informada quando a linha 4110 estiver válida.");
                                listError.Add(error1);
                            }
                            break;
                        // Detail record for the '4200' code. Four fields are required.
                        case "4200":
                            var detEventoNFeCancelFinancialConciliation = new DetEventoNFeCancelFinancialConciliation();
                            detEventoNFeCancelFinancialConciliation.Line = "4100";
                            detEventoNFeCancelFinancialConciliation.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 4)
                            {
                                ProcessGenerateType(detEventoNFeCancelFinancialConciliation, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeCancelFinancialConciliation;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4200' deve possuir 4 campos.");
                                listError.Add(error);
                            }
                            break;
                        // '4300' needs thirteen fields.
                        case "4300":
                            var detEventoNFeInsucess = new DetEventoNFeInsucess();
                            detEventoNFeInsucess.Line = "4300";
                            detEventoNFeInsucess.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 13)
                            {
                                ProcessGenerateType(detEventoNFeInsucess, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeInsucess;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4300' deve possuir 10 campos.");
                                listError.Add(error);
                            }
                            break;
                        // '4400' needs five fields.
                        case "4400":
                            var detEventoNFeCancelInsucess = new DetEventoNFeCancelInsucess();
                            detEventoNFeCancelInsucess.Line = "4400";
                            detEventoNFeCancelInsucess.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeCancelInsucess, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeCancelInsucess;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4400' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;
                        // '4500' needs six fields.
                        case "4500":
                            var detEventoNFeEffectivePayment = new DetEventoNFeEffectivePayment();
                            detEventoNFeEffectivePayment.Line = "4500";
                            detEventoNFeEffectivePayment.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 6)
                            {
                                ProcessGenerateType(detEventoNFeEffectivePayment, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeEffectivePayment;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4500' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Parent for '4610' lines, which fill its gCredPresOper list.
                        case "4600":
                            var detEventoNFePresumedCreditAppropriation = new DetEventoNFePresumedCreditAppropriation();
                            detEventoNFePresumedCreditAppropriation.Line = "4600";
                            detEventoNFePresumedCreditAppropriation.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFePresumedCreditAppropriation, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFePresumedCreditAppropriation;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4600' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Appends one gCredPresOper row to the current
                        // DetEventoNFePresumedCreditAppropriation. Its gIBSCredPres and
                        // gCBSCredPres start as null and are set afterwards by '4613' and '4616',
                        // which act on the last row in the list.
                        case "4610":
                            var detEventoNFePresumedCreditAppropriationgCredPresOper = new DetEventoNFePresumedCreditAppropriationgCredPresOper();
                            detEventoNFePresumedCreditAppropriationgCredPresOper.gIBSCredPres = null;
                            detEventoNFePresumedCreditAppropriationgCredPresOper.gCBSCredPres = null;
                            detEventoNFePresumedCreditAppropriationgCredPresOper.Line = "4610";
                            detEventoNFePresumedCreditAppropriationgCredPresOper.LineNumber = linhaEventoIndex.ToString();
                            TransformError error46100;

                            if ((@event.infEvento as NFeInfEvento)?.detEvento != null)
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFePresumedCreditAppropriation)
                                    ?.gCredPresOper == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFePresumedCreditAppropriation)
                                    .gCredPresOper = new ArrayList();
                                }

                                // Two fields are enough for a row: the code and one value.
                                if (spl.Length >= 2)
                                {
                                    ProcessGenerateType(detEventoNFePresumedCreditAppropriationgCredPresOper, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFePresumedCreditAppropriation)
                                    .gCredPresOper.Add(detEventoNFePresumedCreditAppropriationgCredPresOper);

                                }
                                else
                                {
                                    error46100 = new TransformError(linhaEventoIndex, spl[0], "gCredPresOper", string.Empty, "Linha '4110' deve possuir 2 campos.");
                                    listError.Add(error46100);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "gCredPresOper", string.Empty, "Linha '4610' somente deve ser informada após 4600 estiver válida");
                                listError.Add(error);
                            }
                            break;
                        // Sets gIBSCredPres on the last gCredPresOper row. The parent detail's own
                        // Line and LineNumber are set to this line before the check below, which
                        // overwrites the values it got from '4600'.
                        case "4613":
                            var detEventoNFePresumedCreditAppropriationgCredPresOper1 = (@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFePresumedCreditAppropriation;

                            detEventoNFePresumedCreditAppropriationgCredPresOper1.Line = "4613";
                            detEventoNFePresumedCreditAppropriationgCredPresOper1.LineNumber = linhaEventoIndex.ToString();

                            if (detEventoNFePresumedCreditAppropriationgCredPresOper1?.gCredPresOper != null &&
                                (detEventoNFePresumedCreditAppropriationgCredPresOper1.gCredPresOper.Count > 0))
                            {
                                // Only the last row is changed. A second '4613' before the next
                                // '4610' replaces the earlier gIBSCredPres.
                                var lastitem = detEventoNFePresumedCreditAppropriationgCredPresOper1.gCredPresOper[detEventoNFePresumedCreditAppropriationgCredPresOper1.gCredPresOper.Count - 1] as DetEventoNFePresumedCreditAppropriationgCredPresOper;

                                if (spl.Length >= 2)
                                {
                                   var detEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres = new DetEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres();

                                    ProcessGenerateType(detEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres, spl, linhaEventoIndex, removeEmptySpaces);

                                    
                                    lastitem.gIBSCredPres = detEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres;

                                }
                                else
                                {
                                    listError.Add(new TransformError(linhaEventoIndex, spl[0], "gIBSCredPres", string.Empty, "Linha '4613' deve possuir pelo menos 3 campos."));

                                }
                            }
                            else
                            {
                                listError.Add(new TransformError(linhaEventoIndex, spl[0], "gIBSCredPres", string.Empty, "Linha '4613' só pode ser informada após uma linha '4610' válida."));

                            }

                            break;
                        // Same handling as '4613', but for gCBSCredPres on the last gCredPresOper
                        // row, again stamping the parent detail with this line's Line and
                        // LineNumber.
                        case "4616":
                            var detEventoNFePresumedCreditAppropriationgCredPresOper2 = (@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFePresumedCreditAppropriation;

                            detEventoNFePresumedCreditAppropriationgCredPresOper2.Line = "4616";
                            detEventoNFePresumedCreditAppropriationgCredPresOper2.LineNumber = linhaEventoIndex.ToString();

                            if (detEventoNFePresumedCreditAppropriationgCredPresOper2?.gCredPresOper != null &&
                                (detEventoNFePresumedCreditAppropriationgCredPresOper2.gCredPresOper.Count > 0))
                            {
                                var lastitem1 = detEventoNFePresumedCreditAppropriationgCredPresOper2.gCredPresOper[detEventoNFePresumedCreditAppropriationgCredPresOper2.gCredPresOper.Count - 1] as DetEventoNFePresumedCreditAppropriationgCredPresOper;

                                if (spl.Length >= 2)
                                {
                                    var detEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres = new DetEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres();
                                    ProcessGenerateType(detEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres, spl, linhaEventoIndex, removeEmptySpaces);

                                    lastitem1.gCBSCredPres = detEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres;

                                }
                                else
                                {
                                    listError.Add(new TransformError(linhaEventoIndex, spl[0], "gCBSCredPres", string.Empty, "Linha '4616' deve possuir pelo menos 3 campos."));

                                }
                            }
                            else
                            {
                                listError.Add(new TransformError(linhaEventoIndex, spl[0], "gCBSCredPres", string.Empty, "Linha '4616' só pode ser informada após uma linha '4610' válida."));

                            }

                            break;
                        // Parent for '4810' rows, which go into its gImobilizacao list.
                        case "4800":
                            var detEventoNFeItemImmobilization = new DetEventoNFeItemImmobilization();
                            detEventoNFeItemImmobilization.Line = "4800";
                            detEventoNFeItemImmobilization.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeItemImmobilization, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeItemImmobilization;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4800' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Appends a gImobilizacao row. A '4813' line then gives the last row its
                        // gControleEstoque.
                        case "4810":
                            var detEventoNFeItemImmobilizationgImobilizacao = new DetEventoNFeItemImmobilizationgImobilizacao();

                            detEventoNFeItemImmobilizationgImobilizacao.Line = "4810";
                            detEventoNFeItemImmobilizationgImobilizacao.LineNumber = linhaEventoIndex.ToString();
                            TransformError error4810;

                            if (((@event.infEvento as NFeInfEvento)?.detEvento != null))
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeItemImmobilization)
                                    ?.gImobilizacao == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeItemImmobilization)
                                    .gImobilizacao = new ArrayList();
                                }

                                if (spl.Length >= 3)
                                {
                                    ProcessGenerateType(detEventoNFeItemImmobilizationgImobilizacao, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeItemImmobilization)
                                    .gImobilizacao.Add(detEventoNFeItemImmobilizationgImobilizacao);

                                }
                                else
                                {
                                    error4810 = new TransformError(linhaEventoIndex, spl[0], "gImobilizacao", string.Empty, "Linha '4810' deve possuir 3 campos.");
                                    listError.Add(error4810);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "gImobilizacao", string.Empty, "Linha '4810' somente deve ser informada após 4800 estiver válida");
                                listError.Add(error);
                            }
                            break;
                        // Sets gControleEstoque on the last gImobilizacao row, replacing any
                        // earlier one on that row. The parent detail's Line and LineNumber are set
                        // to this line.
                        case "4813":

                            var detEventoNFeItemImmobilizationgImobilizacao1 = (@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeItemImmobilization;
                            detEventoNFeItemImmobilizationgImobilizacao1.Line = "4813";
                            detEventoNFeItemImmobilizationgImobilizacao1.LineNumber = linhaEventoIndex.ToString();

                            if (detEventoNFeItemImmobilizationgImobilizacao1?.gImobilizacao != null &&
                                (detEventoNFeItemImmobilizationgImobilizacao1.gImobilizacao.Count > 0))
                            {
                                var lastItem111 = detEventoNFeItemImmobilizationgImobilizacao1.gImobilizacao[detEventoNFeItemImmobilizationgImobilizacao1.gImobilizacao.Count - 1] as DetEventoNFeItemImmobilizationgImobilizacao;

                                if (spl.Length >= 2)
                                {
                                    var gControleEstoque1 = new DetEventoNFeItemImmobilizationgImobilizacaogControleEstoque();
                                    ProcessGenerateType(gControleEstoque1, spl, linhaEventoIndex, removeEmptySpaces);
                                    lastItem111.gControleEstoque = gControleEstoque1;
                                }
                                else
                                {
                                    listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '4813' deve possuir pelo menos 2 campos."));

                                }
                            }
                            else
                            {
                                listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '4813' só pode ser informada após uma linha '4810' válida."));
                            }

                            break;
                        // Parent for '4910' rows, which go into its gConsumoComb list.
                        case "4900":
                            var detEventoNFeFuelCreditAppropriation = new DetEventoNFeFuelCreditAppropriation();
                            detEventoNFeFuelCreditAppropriation.Line = "4900";
                            detEventoNFeFuelCreditAppropriation.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeFuelCreditAppropriation, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeFuelCreditAppropriation;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '4900' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;

                        // Appends a gConsumoComb row to the current
                        // DetEventoNFeFuelCreditAppropriation, creating the list on first use.
                        case "4910":
                            var detEventoNFeFuelCreditAppropriationgConsumoComb = new DetEventoNFeFuelCreditAppropriationgConsumoComb();

                            detEventoNFeFuelCreditAppropriationgConsumoComb.Line = "4910";
                            detEventoNFeFuelCreditAppropriationgConsumoComb.LineNumber = linhaEventoIndex.ToString();
                            TransformError error4910;

                            if (((@event.infEvento as NFeInfEvento)?.detEvento != null))
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFuelCreditAppropriation)
                                    ?.gConsumoComb == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFuelCreditAppropriation)
                                    .gConsumoComb = new ArrayList();
                                }

                                if (spl.Length >= 2)
                                {
                                    ProcessGenerateType(detEventoNFeFuelCreditAppropriationgConsumoComb, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFuelCreditAppropriation)
                                    .gConsumoComb.Add(detEventoNFeFuelCreditAppropriationgConsumoComb);

                                }
                                else
                                {
                                    error4910 = new TransformError(linhaEventoIndex, spl[0], "gConsumoComb", string.Empty, "Linha '4910' deve possuir 2 campos.");
                                    listError.Add(error4910);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "gConsumoComb", string.Empty, "Linha '4910' somente deve ser informada após 4900 estiver válida");
                                listError.Add(error);
                            }
                            break;
                        // Gives the last gConsumoComb row its gControleEstoque and stamps the
                        // parent detail with this line's Line and LineNumber.
                        case "4913":

                            var detEventoNFeFuelCreditAppropriationgConsumoComb1 = (@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeFuelCreditAppropriation;
                            detEventoNFeFuelCreditAppropriationgConsumoComb1.Line = "4913";
                            detEventoNFeFuelCreditAppropriationgConsumoComb1.LineNumber = linhaEventoIndex.ToString();

                            if (detEventoNFeFuelCreditAppropriationgConsumoComb1?.gConsumoComb != null &&
                                (detEventoNFeFuelCreditAppropriationgConsumoComb1.gConsumoComb.Count > 0))
                            {
                                var lastItem1111 = detEventoNFeFuelCreditAppropriationgConsumoComb1.gConsumoComb[detEventoNFeFuelCreditAppropriationgConsumoComb1.gConsumoComb.Count - 1] as DetEventoNFeFuelCreditAppropriationgConsumoComb;

                                if (spl.Length >= 2)
                                {
                                    var gControleEstoque1 = new DetEventoNFeFuelCreditAppropriationgControleEstoque();
                                    ProcessGenerateType(gControleEstoque1, spl, linhaEventoIndex, removeEmptySpaces);
                                    lastItem1111.gControleEstoque = gControleEstoque1;
                                }
                                else
                                {
                                    listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '4913 deve possuir pelo menos 2 campos."));

                                }
                            }
                            else
                            {
                                listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '4913' só pode ser informada após uma linha '4910' válida."));

                            }

                            break;
                        // Parent for '5210' rows, which go into its gCredito list.
                        case "5200":
                            var detEventoNFeDependentActivityCreditAppropriation = new DetEventoNFeDependentActivityCreditAppropriation();
                            detEventoNFeDependentActivityCreditAppropriation.Line = "5200";
                            detEventoNFeDependentActivityCreditAppropriation.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeDependentActivityCreditAppropriation, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeDependentActivityCreditAppropriation;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '5200' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;

                        // Appends a gCredito row to the current
                        // DetEventoNFeDependentActivityCreditAppropriation. The list is created on
                        // first use, and two fields are enough.
                        case "5210":
                            var detEventoNFeDependentActivityCreditAppropriationgCredito = new DetEventoNFeDependentActivityCreditAppropriationgCredito();

                            detEventoNFeDependentActivityCreditAppropriationgCredito.Line = "5210";
                            detEventoNFeDependentActivityCreditAppropriationgCredito.LineNumber = linhaEventoIndex.ToString();
                            TransformError error5210;

                            if (((@event.infEvento as NFeInfEvento)?.detEvento != null))
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeDependentActivityCreditAppropriation)
                                    ?.gCredito == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeDependentActivityCreditAppropriation)
                                    .gCredito = new ArrayList();
                                }

                                if (spl.Length >= 2)
                                {
                                    ProcessGenerateType(detEventoNFeDependentActivityCreditAppropriationgCredito, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeDependentActivityCreditAppropriation)
                                    .gCredito.Add(detEventoNFeDependentActivityCreditAppropriationgCredito);

                                }
                                else
                                {
                                    error5210 = new TransformError(linhaEventoIndex, spl[0], "gCredito", string.Empty, "Linha '5210' deve possuir 2 campos.");
                                    listError.Add(error5210);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "gCredito", string.Empty, "Linha '5210' somente deve ser informada após 5200 estiver válida");
                                listError.Add(error);
                            }
                            break;

                        // '5300' needs five fields.
                        case "5300":
                            var detEventoNFeIBSTransfer = new DetEventoNFeIBSTransfer();
                            detEventoNFeIBSTransfer.Line = "5300";
                            detEventoNFeIBSTransfer.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeIBSTransfer, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeIBSTransfer;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '5300' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;

                        // '5400' needs five fields, like '5300'.
                        case "5400":
                            var detEventoNFeCBSTransfer = new DetEventoNFeCBSTransfer();
                            detEventoNFeCBSTransfer.Line = "5400";
                            detEventoNFeCBSTransfer.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeCBSTransfer, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeCBSTransfer;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '5400' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Parent for '5510' rows, which go into its gPerecimento list.
                        case "5500":
                            var detEventoNFeLossOrTheftEventByAcquirer = new DetEventoNFeLossOrTheftEventByAcquirer();
                            detEventoNFeLossOrTheftEventByAcquirer.Line = "5500";
                            detEventoNFeLossOrTheftEventByAcquirer.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeLossOrTheftEventByAcquirer, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeLossOrTheftEventByAcquirer;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '5500' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;


                        // Appends a gPerecimento row to the current
                        // DetEventoNFeLossOrTheftEventByAcquirer. A '5513' line then fills that
                        // row's gControleEstoque.
                        case "5510":
                            var detEventoNFeLossOrTheftEventByAcquirergPerecimento = new DetEventoNFeLossOrTheftEventByAcquirergPerecimento();

                            detEventoNFeLossOrTheftEventByAcquirergPerecimento.Line = "5510";
                            detEventoNFeLossOrTheftEventByAcquirergPerecimento.LineNumber = linhaEventoIndex.ToString();
                            TransformError error5510;

                            if (((@event.infEvento as NFeInfEvento)?.detEvento != null))
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeLossOrTheftEventByAcquirer)
                                    ?.gPerecimento == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeLossOrTheftEventByAcquirer)
                                    .gPerecimento = new ArrayList();
                                }

                                if (spl.Length >= 3)
                                {
                                    ProcessGenerateType(detEventoNFeLossOrTheftEventByAcquirergPerecimento, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeLossOrTheftEventByAcquirer)
                                    .gPerecimento.Add(detEventoNFeLossOrTheftEventByAcquirergPerecimento);

                                }
                                else
                                {
                                    error5510 = new TransformError(linhaEventoIndex, spl[0], "gPerecimento", string.Empty, "Linha '5' deve possuir 3 campos.");
                                    listError.Add(error5510);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "gPerecimento", string.Empty, "Linha '5' somente deve ser informada após 5500 estiver válida");
                                listError.Add(error);
                            }
                            break;

                        // Sets gControleEstoque on the last gPerecimento row of the acquirer
                        // detail, replacing any earlier one on that row.
                        case "5513":

                            var detEventoNFeLossOrTheftEventByAcquirergPerecimento1 = (@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeLossOrTheftEventByAcquirer;
                            detEventoNFeLossOrTheftEventByAcquirergPerecimento1.Line = "5513";
                            detEventoNFeLossOrTheftEventByAcquirergPerecimento1.LineNumber = linhaEventoIndex.ToString();

                            if (detEventoNFeLossOrTheftEventByAcquirergPerecimento1?.gPerecimento != null &&
                                (detEventoNFeLossOrTheftEventByAcquirergPerecimento1.gPerecimento.Count > 0))
                            {
                                var lastItem1111 = detEventoNFeLossOrTheftEventByAcquirergPerecimento1.gPerecimento[detEventoNFeLossOrTheftEventByAcquirergPerecimento1.gPerecimento.Count - 1] as DetEventoNFeLossOrTheftEventByAcquirergPerecimento;

                                if (spl.Length >= 2)
                                {
                                    var gControleEstoque1 = new DetEventoNFeLossOrTheftEventByAcquirergControleEstoque();
                                    ProcessGenerateType(gControleEstoque1, spl, linhaEventoIndex, removeEmptySpaces);
                                    lastItem1111.gControleEstoque = gControleEstoque1;
                                }
                                else
                                {
                                    listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '5513' deve possuir pelo menos 2 campos."));

                                }
                            }
                            else
                            {
                                listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '5513' só pode ser informada após uma linha '5500' válida."));

                            }

                            break;

                        // '5600' needs six fields.
                        case "5600":
                            var detEventoNFeDebitAcceptanceByCreditNote = new DetEventoNFeDebitAcceptanceByCreditNote();
                            detEventoNFeDebitAcceptanceByCreditNote.Line = "5600";
                            detEventoNFeDebitAcceptanceByCreditNote.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 6)
                            {
                                ProcessGenerateType(detEventoNFeDebitAcceptanceByCreditNote, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeDebitAcceptanceByCreditNote;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '5600' deve possuir 6 campos.");
                                listError.Add(error);
                            }
                            break;


                        // '5700' needs six fields, like '5600'.
                        case "5700":
                            var detEventoNFeGenericCancellationEvent = new DetEventoNFeGenericCancellationEvent();
                            detEventoNFeGenericCancellationEvent.Line = "5700";
                            detEventoNFeGenericCancellationEvent.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 6)
                            {
                                ProcessGenerateType(detEventoNFeGenericCancellationEvent, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeGenericCancellationEvent;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '5700' deve possuir 6 campos.");
                                listError.Add(error);
                            }
                            break;


                        // Parent for '6010' rows, which go into its gConsumo list.
                        case "6000":
                            var detEventoNFeImportALCZFM = new DetEventoNFeImportALCZFM();
                            detEventoNFeImportALCZFM.Line = "6000";
                            detEventoNFeImportALCZFM.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeImportALCZFM, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeImportALCZFM;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '6000' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;


                        // Appends a gConsumo row to the current DetEventoNFeImportALCZFM, creating
                        // the list on first use. Three fields are required.
                        case "6010":
                            var detEventoNFeImportALCZFMgConsumo = new DetEventoNFeImportALCZFMgConsumo();

                            detEventoNFeImportALCZFMgConsumo.Line = "6010";
                            detEventoNFeImportALCZFMgConsumo.LineNumber = linhaEventoIndex.ToString();
                            TransformError error6010;

                            if (((@event.infEvento as NFeInfEvento)?.detEvento != null))
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeImportALCZFM)
                                    ?.gConsumo == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeImportALCZFM)
                                    .gConsumo = new ArrayList();
                                }

                                if (spl.Length >= 3)
                                {
                                    ProcessGenerateType(detEventoNFeImportALCZFMgConsumo, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeImportALCZFM)
                                    .gConsumo.Add(detEventoNFeImportALCZFMgConsumo);

                                }
                                else
                                {
                                    error6010 = new TransformError(linhaEventoIndex, spl[0], "gConsumo", string.Empty, "Linha '6010' deve possuir 3 campos.");
                                    listError.Add(error6010);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "gConsumo", string.Empty, "Linha '6010' somente deve ser informada após 6000 estiver válida");
                                listError.Add(error);
                            }
                            break;

                        // Sets gControleEstoque on the last gConsumo row. This grandchild line
                        // needs three fields, where most grandchild lines need two.
                        case "6013":

                            var detEventoNFeImportALCZFMgConsumo1 = (@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeImportALCZFM;
                            detEventoNFeImportALCZFMgConsumo1.Line = "6013";
                            detEventoNFeImportALCZFMgConsumo1.LineNumber = linhaEventoIndex.ToString();

                            if (detEventoNFeImportALCZFMgConsumo1?.gConsumo != null &&
                                (detEventoNFeImportALCZFMgConsumo1.gConsumo.Count > 0))
                            {
                                var lastItem1111 = detEventoNFeImportALCZFMgConsumo1.gConsumo[detEventoNFeImportALCZFMgConsumo1.gConsumo.Count - 1] as DetEventoNFeImportALCZFMgConsumo;

                                if (spl.Length >= 3)
                                {
                                    var gControleEstoque1 = new DetEventoNFeImportALCZFMgConsumogControleEstoque();
                                    ProcessGenerateType(gControleEstoque1, spl, linhaEventoIndex, removeEmptySpaces);
                                    lastItem1111.gControleEstoque = gControleEstoque1;
                                }
                                else
                                {
                                    listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '6013' deve possuir pelo menos 2 campos."));

                                }
                            }
                            else
                            {
                                listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '6013' só pode ser informada após uma linha '6010' válida."));

                            }

                            break;

                        // Parent for '6110' rows, which go into its gPerecimento list. This is the
                        // supplier counterpart of '5500'.
                        case "6100":
                            var detEventoNFeLossOrTheftEventBySupplier = new DetEventoNFeLossOrTheftEventBySupplier();
                            detEventoNFeLossOrTheftEventBySupplier.Line = "6100";
                            detEventoNFeLossOrTheftEventBySupplier.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeLossOrTheftEventBySupplier, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeLossOrTheftEventBySupplier;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '6100' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;


                        // Appends a gPerecimento row to the current
                        // DetEventoNFeLossOrTheftEventBySupplier. Three fields are required.
                        case "6110":
                            var detEventoNFeLossOrTheftEventBySuppliergPerecimento = new DetEventoNFeLossOrTheftEventBySuppliergPerecimento();

                            detEventoNFeLossOrTheftEventBySuppliergPerecimento.Line = "6110";
                            detEventoNFeLossOrTheftEventBySuppliergPerecimento.LineNumber = linhaEventoIndex.ToString();
                            TransformError error6110;

                            if (((@event.infEvento as NFeInfEvento)?.detEvento != null))
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeLossOrTheftEventBySupplier)
                                    ?.gPerecimento == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeLossOrTheftEventBySupplier)
                                    .gPerecimento = new ArrayList();
                                }

                                if (spl.Length >= 3)
                                {
                                    ProcessGenerateType(detEventoNFeLossOrTheftEventBySuppliergPerecimento, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeLossOrTheftEventBySupplier)
                                    .gPerecimento.Add(detEventoNFeLossOrTheftEventBySuppliergPerecimento);
                                }
                                else
                                {
                                    error6110 = new TransformError(linhaEventoIndex, spl[0], "gPerecimento", string.Empty, "Linha '6110' deve possuir 3 campos.");
                                    listError.Add(error6110);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "gPerecimento", string.Empty, "Linha '6110" +
                                        "' somente deve ser informada após 6100 estiver válida");
                                listError.Add(error);
                            }
                            break;

                        // Sets gControleEstoque on the last gPerecimento row of the supplier
                        // detail. Four fields are required here.
                        case "6113":

                            var detEventoNFeLossOrTheftEventBySuppliergPerecimento1 = (@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeLossOrTheftEventBySupplier;
                            detEventoNFeLossOrTheftEventBySuppliergPerecimento1.Line = "6113";
                            detEventoNFeLossOrTheftEventBySuppliergPerecimento1.LineNumber = linhaEventoIndex.ToString();

                            if (detEventoNFeLossOrTheftEventBySuppliergPerecimento1?.gPerecimento != null &&
                                (detEventoNFeLossOrTheftEventBySuppliergPerecimento1.gPerecimento.Count > 0))
                            {
                                var lastItem1111 = detEventoNFeLossOrTheftEventBySuppliergPerecimento1.gPerecimento[detEventoNFeLossOrTheftEventBySuppliergPerecimento1.gPerecimento.Count - 1] as DetEventoNFeLossOrTheftEventBySuppliergPerecimento;

                                // Unlike the other grandchild cases, the row itself also gets this
                                // line's Line and LineNumber, replacing the values from its '6110'
                                // line, even when the length check below fails.
                                lastItem1111.Line = "6113";
                                lastItem1111.LineNumber = linhaEventoIndex.ToString();

                                if (spl.Length >= 4)
                                {
                                    var gControleEstoque1 = new DetEventoNFeLossOrTheftEventBySuppliergControleEstoque();
                                    ProcessGenerateType(gControleEstoque1, spl, linhaEventoIndex, removeEmptySpaces);
                                    lastItem1111.gControleEstoque = gControleEstoque1;
                                }
                                else
                                {
                                    listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '6113' deve possuir 4 campos."));

                                }
                            }
                            else
                            {
                                listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '6113' só pode ser informada após uma linha '6110' válida."));

                            }

                            break;

                        // Parent for '6210' rows, which go into its gItemNaoFornecido list.
                        case "6200":
                            var detEventoNFeNoSupplyWithAdvancePayment = new DetEventoNFeNoSupplyWithAdvancePayment();
                            detEventoNFeNoSupplyWithAdvancePayment.Line = "6200";
                            detEventoNFeNoSupplyWithAdvancePayment.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 5)
                            {
                                ProcessGenerateType(detEventoNFeNoSupplyWithAdvancePayment, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeNoSupplyWithAdvancePayment;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '6200' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;


                        // Appends a gItemNaoFornecido row to the current
                        // DetEventoNFeNoSupplyWithAdvancePayment, creating the list on first use.
                        case "6210":
                            var detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido = new DetEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido();

                            detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido.Line = "6210";
                            detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido.LineNumber = linhaEventoIndex.ToString();
                            TransformError error6210;

                            if (((@event.infEvento as NFeInfEvento)?.detEvento != null))
                            {
                                if (((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeNoSupplyWithAdvancePayment)
                                    ?.gItemNaoFornecido == null)
                                {
                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeNoSupplyWithAdvancePayment)
                                    .gItemNaoFornecido = new ArrayList();
                                }

                                if (spl.Length >= 3)
                                {
                                    ProcessGenerateType(detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido, spl, linhaEventoIndex, removeEmptySpaces);

                                    ((@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeNoSupplyWithAdvancePayment)
                                    .gItemNaoFornecido.Add(detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido);

                                }
                                else
                                {
                                    error6210 = new TransformError(linhaEventoIndex, spl[0], "gItemNaoFornecido", string.Empty, "Linha '6210' deve possuir 3 campos.");
                                    listError.Add(error6210);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "gItemNaoFornecido", string.Empty, "Linha '6210' somente deve ser informada após 6200 estiver válida");
                                listError.Add(error);
                            }
                            break;

                        // Sets gControleEstoque on the last gItemNaoFornecido row, replacing any
                        // earlier one on that row.
                        case "6213":

                            var detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido1 = (@event.infEvento as NFeInfEvento)?.detEvento as DetEventoNFeNoSupplyWithAdvancePayment;
                            detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido1.Line = "6210";
                            detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido1.LineNumber = linhaEventoIndex.ToString();

                            if (detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido1?.gItemNaoFornecido != null &&
                                (detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido1.gItemNaoFornecido.Count > 0))
                            {
                                var lastitem4 = detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido1.gItemNaoFornecido[detEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido1.gItemNaoFornecido.Count - 1] as DetEventoNFeNoSupplyWithAdvancePaymentgItemNaoFornecido;

                                if (spl.Length >= 2)
                                {
                                    var gControleEstoque = new DetEventoNFeNoSupplyWithAdvancePaymentgControleEstoque();
                                    ProcessGenerateType(gControleEstoque, spl, linhaEventoIndex, removeEmptySpaces);
                                    lastitem4.gControleEstoque = gControleEstoque;
                                }
                                else
                                {
                                    listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '6213' deve possuir pelo menos 2 campos."));

                                }
                            }
                            else
                            {
                                listError.Add(new TransformError(linhaEventoIndex, spl[0], "gControleEstoque", string.Empty, "Linha '6213' só pode ser informada após uma linha '6200' válida."));

                            }

                            break;

                        // '6300' needs six fields.
                        case "6300":
                            var detEventoNFeUpdateEstimatedDeliveryDate = new DetEventoNFeUpdateEstimatedDeliveryDate();
                            detEventoNFeUpdateEstimatedDeliveryDate.Line = "6300";
                            detEventoNFeUpdateEstimatedDeliveryDate.LineNumber = linhaEventoIndex.ToString();


                            if (spl.Length >= 6)
                            {
                                ProcessGenerateType(detEventoNFeUpdateEstimatedDeliveryDate, spl, linhaEventoIndex, removeEmptySpaces);
                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeUpdateEstimatedDeliveryDate;
                            }
                            else
                            {
                                envEvento.listEvento.Add(@event);
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '6300' deve possuir 6 campos.");
                                listError.Add(error);
                            }
                            break;
                        
                        // Payment-link detail. Unlike the other detail cases, a short line does
                        // not put the event into listEvento.
                        case "6400":
                            var detEventoNFeEvVincPgtoVO = new DetEventoNFeEvVincPgtoVO();


                            detEventoNFeEvVincPgtoVO.Line = "6400";
                            detEventoNFeEvVincPgtoVO.LineNumber = linhaEventoIndex.ToString();

                            // Gives gPgto a blank DetEventoPgto when the new record has none, so
                            // gPgto is non-null even if the line turns out to be short.
                            if (detEventoNFeEvVincPgtoVO.gPgto == null)
                            {
                                        detEventoNFeEvVincPgtoVO.gPgto = new DetEventoPgto();
                            }

                            // Eleven fields means the code plus ten values.
                            if (spl.Length >= 11)
                            {
                                // The whole line is mapped onto the record first. The payment
                                // fields are then mapped a second time into their own object
                                // below.
                                ProcessGenerateType(detEventoNFeEvVincPgtoVO, spl, linhaEventoIndex, removeEmptySpaces);



                                var detEventoPgto = new DetEventoPgto();
                                detEventoPgto.Line = "6400";
                                detEventoPgto.LineNumber = linhaEventoIndex.ToString();

                                // Builds a five-field line from the code and fields 7 to 10, so
                                // ProcessGenerateType sees those values at positions 1 to 4. For
                                // example, '6400|a1|…|a10' becomes { '6400', a7, a8, a9, a10 }.
                                var spl1 = new string[] { spl[0], spl[7], spl[8], spl[9], spl[10] };

                                ProcessGenerateType(detEventoPgto, spl1, linhaEventoIndex, removeEmptySpaces);

                                (@event.infEvento as NFeInfEvento).detEvento = detEventoNFeEvVincPgtoVO;

                                // Replaces both the blank gPgto set above and anything the first
                                // ProcessGenerateType call left there.
                                detEventoNFeEvVincPgtoVO.gPgto = detEventoPgto;
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], "detEvento", String.Empty, "Linha '6400' deve possuir 10 campos.");
                                listError.Add(error);
                            }
                            break;

                        // Opens the additional-data block of the current event. dadosAdic is
                        // created only if absent, so repeated '10000' lines reuse the same object.
                        // The '10100' to '10150' lines rely on it: without it, their access to
                        // dadosAdic throws into the catch.
                        case "10000":
                            if (@event.dadosAdic == null)
                                @event.dadosAdic = new DadosAdicVO();
                            break;

                        // Adds a B2BEmailFields entry to the current event's
                        // dadosAdic.b2bEmailList. A '10000' line must come earlier in the same
                        // event, because a '2000' line starts an event without dadosAdic.
                        case "10100":
                            var b2bFieldsVO = new B2BEmailFields();
                            b2bFieldsVO.Line = "10100";
                            b2bFieldsVO.LineNumber = linhaEventoIndex.ToString();

                            if (spl.Length >= 3)
                            {
                                ProcessGenerateType(b2bFieldsVO, spl, linhaEventoIndex, removeEmptySpaces);
                                @event.dadosAdic.b2bEmailList.Add(b2bFieldsVO);
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, "Linha '10100' deve possuir 3 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Sets a single B2BFileName on dadosAdic. A later '10101' in the same
                        // event replaces it.
                        case "10101":
                            var b2bFileNameVO = new B2BFileName();
                            b2bFileNameVO.Line = "10101";
                            b2bFileNameVO.LineNumber = linhaEventoIndex.ToString();

                            // The line must have exactly two fields. Extra fields fail this test,
                            // unlike the minimum checks used elsewhere.
                            if (spl.Length == 2)
                            {
                                ProcessGenerateType(b2bFileNameVO, spl, linhaEventoIndex, removeEmptySpaces);
                                @event.dadosAdic.b2bFileName = b2bFileNameVO;
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, "Linha '10101' deve possuir 2 campos.");
                                listError.Add(error);
                            }
                            break;
                        // Sets FileType on the most recent '10100' entry. Enumerable.Last throws
                        // on an empty list, so this line needs a preceding '10100' in the same
                        // event; the catch records that case.
                        case "10110":
                            if (spl.Length >= 1)
                            {
                                string fileType = spl[1].ToString();
                                // An invalid value is reported but still stored, so the entry
                                // keeps whatever was sent. Example: '10110|3' adds an error
                                // quoting 3 and sets FileType to '3'.
                                if (!fileType.IsEqualsAny("0", "1", "2"))
                                {
                                    var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, string.Format("Campo 'FileType' inválido. Enviado: {0}. Esperado: '0', '1' ou '2'.", fileType));
                                    listError.Add(error);
                                }
                                @event.dadosAdic.b2bEmailList.Last().FileType = fileType;
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, "Linha '10100' deve possuir 1 campo.");
                                listError.Add(error);
                            }
                            break;
                        // Appends a B2BDirectory entry to dadosAdic.b2bDirectory. Two fields are
                        // required.
                        case "10150":
                            var b2bDirectoryVO = new B2BDirectory();
                            b2bDirectoryVO.Line = "10150";
                            b2bDirectoryVO.LineNumber = linhaEventoIndex.ToString();

                            if (spl.Length >= 2)
                            {
                                ProcessGenerateType(b2bDirectoryVO, spl, linhaEventoIndex, removeEmptySpaces);
                                @event.dadosAdic.b2bDirectory.Add(b2bDirectoryVO);
                                // The count is checked after the append, so an over-limit entry is
                                // kept and each line past the tenth adds one error. Twelve '10150'
                                // lines leave twelve entries and two errors.
                                if (@event.dadosAdic.b2bDirectory.Count > 10)
                                {
                                    var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, "Linha '10150' excedeu a quantidade máxima permitida. Deve aparecer no máximo 10 vezes.");
                                    listError.Add(error);
                                }
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, "Linha '10150' deve possuir 2 campos.");
                                listError.Add(error);
                            }
                            break;
                        case "11000":
                            var cancTempoLimiteVO = new CancTempoLimite();
                            cancTempoLimiteVO.Line = "11000";
                            cancTempoLimiteVO.LineNumber = linhaEventoIndex.ToString();

                            if (spl.Length >= 2)
                            {
                                ProcessGenerateType(cancTempoLimiteVO, spl, linhaEventoIndex, removeEmptySpaces);
                                // Only tempoLimite is copied onto the event. The CancTempoLimite
                                // record itself is not stored.
                                @event.tempoLimite = cancTempoLimiteVO.tempoLimite;
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, "Linha '11000' deve possuir 2 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "70000":
                            // This is a direct cast, not an as-cast. If infEvento is some other
                            // type it throws InvalidCastException, and if it is null the read that
                            // follows throws; the catch records both.
                            var nfeEvento = (NFeInfEvento)@event.infEvento;
                            if (nfeEvento.campoAdicional == null)
                                nfeEvento.campoAdicional = new CampoAdicionalNFe();

                            break;
                        // The line must have exactly two fields. A blank or whitespace reason is
                        // reported but still assigned. campoAdicional must exist from a preceding
                        // '70000' line, or the assignment throws into the catch.
                        case "70100":
                            if (spl.Length == 2)
                            {
                                string motivo = spl[1].ToString();
                                if (string.IsNullOrWhiteSpace(motivo))
                                {
                                    var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, string.Format("Campo 'Motivo' inválido.", motivo));
                                    listError.Add(error);
                                }
                                ((NFeInfEvento)@event.infEvento).campoAdicional.Motivo = motivo;
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, "Linha '70100' deve possuir 2 campo.");
                                listError.Add(error);
                            }
                            break;

                        // Same handling as '70100', but the value goes to ComprovanteEntrega.
                        case "70200":
                            if (spl.Length == 2)
                            {
                                string comprovante = spl[1].ToString();
                                if (string.IsNullOrWhiteSpace(comprovante))
                                {
                                    var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, string.Format("Campo 'Motivo' inválido.", comprovante));
                                    listError.Add(error);
                                }
                                ((NFeInfEvento)@event.infEvento).campoAdicional.ComprovanteEntrega = comprovante;
                            }
                            else
                            {
                                var error = new TransformError(linhaEventoIndex, spl[0], String.Empty, String.Empty, "Linha '70100' deve possuir 2 campo.");
                                listError.Add(error);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // spl[0] is reused here, so the error carries the code of the failing line,
                    // empty element and field names, and the exception text as its message.
                    listError.Add(new TransformError(linhaEventoIndex, spl[0], string.Empty, string.Empty, ex.Message));
                }

                linhaEventoIndex++;
            }

            // The event being built when the input ends is appended here unless it is already in
            // listEvento. It is
            // appended even when it has no infEvento, so an input with no "2000" line still yields
            // one empty EventoNFe. This also means listEvento must already be non-null here. Only
            // a "2000" line creates the list, so an input without one reaches this call with
            // whatever list envEvento already held.
            if (!envEvento.listEvento.Contains(@event))
                envEvento.listEvento.Add(@event);
        }


        /// <summary>
        /// Attaches one line using a configuration entry instead of a hand-written case. linhasMeta
        /// maps a code to a DetEventoConfig that supplies the record type, the minimum field count,
        /// the parent's code, ObterPai for reaching the parent, and CampoNoPai for the property
        /// that receives the new object. ev is dynamic, so members such as infEvento are bound at
        /// run time.
        /// </summary>
        private void ProcessLinhaGenerica(string codigo, string[] linha, int lineNumber, bool removeEmptySpaces, dynamic ev, List<TransformError> listError, Dictionary<string, DetEventoConfig> linhasMeta)
        {
            // Codes missing from the table are ignored without an error, the same way the switch
            // treats unknown codes.
            if (!linhasMeta.TryGetValue(codigo, out var config))
                return; // Código não foi configurado.

            // The length test runs before the parent lookup, so a short line is reported as short
            // even when its parent is also missing.
            if (linha.Length < config.CamposMinimos)
            {
                listError.Add(new TransformError(lineNumber, linha[0], config.CampoNoPai ?? "", "",
                    $"Linha '{codigo}' requer pelo menos {config.CamposMinimos} campos."));
                return;
            }

            // Valida se o elemento pai existe
            dynamic pai = config.ObterPai(ev);
            // The error message names the parent's code taken from the configuration.
            if (pai == null)
            {
                listError.Add(new TransformError(lineNumber, linha[0], config.CampoNoPai ?? "", "",
                    $"Linha '{codigo}' só pode ser informada após a linha '{config.PaiCodigo}' válida."));
                return;
            }

            // Activator.CreateInstance needs config.Tipo to have a public parameterless
            // constructor. If it does not, the call throws, and this method does not catch it.
            object evt = Activator.CreateInstance(config.Tipo);
            ProcessGenerateType(evt, linha, lineNumber, removeEmptySpaces);

            // Tenta atribuir o objeto via reflexão ao `detEvento` (NFeInfEvento)
            if (config.CampoNoPai == null)
            {
                // A null CampoNoPai marks a top-level detail: the new object goes into
                // infEvento.detEvento, as the hand-written detail cases do. If the event has no
                // NFeInfEvento, nothing is assigned and no error is added.
                var nfeInfEvento = ev.infEvento as NFeInfEvento;

                if (nfeInfEvento != null)
                {
                    var property = nfeInfEvento.GetType().GetProperty("detEvento");
                    // IsAssignableFrom checks that the declared type of detEvento can hold
                    // config.Tipo. A mismatched table entry therefore produces an error here
                    // instead of an exception from SetValue.
                    if (property != null && property.PropertyType.IsAssignableFrom(config.Tipo))
                    {
                        property.SetValue(nfeInfEvento, evt);
                    }
                    else
                    {
                        listError.Add(new TransformError(lineNumber, linha[0], "detEvento", "",
                            $"Tipo incompatível ao atribuir '{config.Tipo.Name}' para 'detEvento'."));
                    }
                }
            }
            else
            {

                // The property is looked up by the configured name on the parent's runtime type.
                var campo = pai.GetType().GetProperty(config.CampoNoPai);

                if (campo != null)
                {
                    // A collection-typed property gets the new object appended, like the ArrayList
                    // lists used by the child cases. Any other property is overwritten, as in the
                    // grandchild cases.
                    if (typeof(IList).IsAssignableFrom(campo.PropertyType))
                    {
                        // Campo é uma coleção (lista)
                        IList lista = campo.GetValue(pai) as IList;

                        // A null list is replaced with a new ArrayList that is stored back on the
                        // parent, so the first child creates the collection. If the property's
                        // declared type cannot hold an ArrayList, SetValue throws.
                        if (lista == null)
                        {
                            lista = new ArrayList();
                            campo.SetValue(pai, lista);
                        }

                        lista.Add(evt);
                    }
                    else
                    {
                        campo.SetValue(pai, evt);
                    }
                }
                else
                {
                    // A configuration entry that names a property the parent lacks is reported
                    // with both the property name and the parent's type name.
                    listError.Add(new TransformError(lineNumber, linha[0], config.CampoNoPai, "",
                        $"Campo '{config.CampoNoPai}' não encontrado em tipo '{pai.GetType().Name}'."));
                }
            }
        }
        /// <summary>
        /// Builds the standard too-short message. minLength counts the code field, so the message
        /// states one less. For example, GetErrorMessage("3100", 5) yields "Linha '3100' deve
        /// possuir 4 campos."
        /// </summary>
        private string GetErrorMessage(string codigo, int minLength)
        {
            return $"Linha '{codigo}' deve possuir {minLength - 1} campos.";
        }
    }
}
