/*
 * Builds an EventoMDFe object graph from a delimited text layout of an MDF-e event, one line at a
 * time, and records problems in a caller-supplied error list instead of stopping. Each line is
 * split on the inherited Separator, and its first field is a numeric record code that selects
 * which object to build. That object goes to the inherited ProcessGenerateType along with the
 * fields, and is then attached to the tree built by earlier lines. Order matters: 21000 must come
 * before any 3xxxx detail record, each parent record before its children, and payment child lines
 * attach to the latest payment line. An exception on any line becomes an error for that line, and
 * parsing continues.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;
using JalvaTec.eForms.DataServices.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Events
{
    /// <summary>
    /// Converts MDF-e event text layouts; it takes Separator and ProcessGenerateType from its base
    /// class, and the method below holds no state between calls.
    /// </summary>
    public class ConvertMDFeEvent : AbstractTransformToXmlEvent
    {
        /// <summary>
        /// Fills the caller-owned eventoMDFe in place and appends to listError; nothing is
        /// returned, so callers inspect listError afterwards. removeEmptySpaces is only passed
        /// through to every ProcessGenerateType call. Lines are handled strictly in array order,
        /// and a record code with no matching case falls through the switch with no effect and no
        /// error.
        /// </summary>
        public void ConvertTxtToEventVO(string[] lines, EventoMDFe eventoMDFe, List<TransformError> listError, bool removeEmptySpaces)
        {
            int numeroLinha = 1;
            int numeroPagamento = 0;



            // Each line is handled on its own; the only values carried between lines are the two
            // counters above and the partly built eventoMDFe.
            foreach (var contentLine in lines)
            {
                // Field 0 is the record code. The whole array, code included, goes to
                // ProcessGenerateType, so every field count checked below includes the code
                // itself.
                var lineSplit = contentLine.Split(Separator);

                if (lineSplit.Length > 0)
                {
                    // The try covers a single line, so a failure on one line becomes one error
                    // entry and the loop moves on to the next line.
                    try
                    {
                        // Record codes are compared as exact strings, so a code with extra spaces
                        // or a different number of digits matches no case.
                        switch (lineSplit[0])
                        {
                            // This is the event header record; here it is only checked for its
                            // field count and tagged with its line.
                            case "00000":

                                var cabecalhoEvento = new CabecalhoEvento
                                {
                                    Line = "00000",
                                    LineNumber = numeroLinha.ToString()
                                };



                                // At least three fields, code included, are required. Fewer fields
                                // produce an error tagged with the envEvento element instead of an
                                // exception.
                                if (lineSplit.Length >= 3)
                                {
                                    eventoMDFe.versao = cabecalhoEvento.versao;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "envEvento", string.Empty,
                                        "Linha '00000' deve possuir 3 campos.");

                                    listError.Add(error);
                                }

                                break;
                            // This is the event-level record: its fields go straight onto
                            // eventoMDFe, and the Line/LineNumber tags record where it came from.
                            case "20000":
                                eventoMDFe.Line = "20000";
                                eventoMDFe.LineNumber = numeroLinha.ToString();

                                // Two fields, code included, are the minimum; the tags above are
                                // set even when the line is rejected.
                                if (lineSplit.Length >= 2)
                                {
                                    ProcessGenerateType(eventoMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "evento", string.Empty,
                                        "Linha '20000' deve possuir 2 campos.");

                                    listError.Add(error);
                                }

                                break;
                            // Creates a fresh infEvento and discards any earlier one along with
                            // its detEvento, so a repeated 21000 starts the detail over. Every
                            // later 3xxxx case reaches the tree through eventoMDFe.infEvento as
                            // MDFeInfEvento. Without a prior 21000 that value is null, the
                            // assignment throws, and the catch reports it.
                            case "21000":
                                eventoMDFe.infEvento = new MDFeInfEvento();
                                (eventoMDFe.infEvento as MDFeInfEvento).Line = "21000";
                                (eventoMDFe.infEvento as MDFeInfEvento).LineNumber = numeroLinha.ToString();

                                // Needs at least nine fields, code included. The new infEvento
                                // stays attached even when the line is rejected, so later detail
                                // lines can still attach to it.
                                if (lineSplit.Length >= 9)
                                {
                                    ProcessGenerateType(eventoMDFe.infEvento, lineSplit, numeroLinha, removeEmptySpaces);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infEvento", string.Empty,
                                        "Linha '21000' deve possuir 10 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Cancellation detail. Like the other 3xxxx detail heads, field 1 is
                            // read as versao before the length check. A line carrying only the
                            // code therefore throws an index exception, which the catch turns into
                            // an error.
                            case "30000":
                                var detEventoMDFeCancelamento = new DetEventoMDFeCancelamento();
                                detEventoMDFeCancelamento.versao = lineSplit[1];
                                detEventoMDFeCancelamento.evCancMDFe = new evCancMDFe();
                                detEventoMDFeCancelamento.Line = "30000";
                                detEventoMDFeCancelamento.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 5)
                                {
                                    // The detail is attached to infEvento only after its fields
                                    // are processed. A short line leaves any detEvento set earlier
                                    // in place.
                                    ProcessGenerateType(detEventoMDFeCancelamento.evCancMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    (eventoMDFe.infEvento as MDFeInfEvento).detEvento = detEventoMDFeCancelamento;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '30000' deve possuir 5 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Closure detail, which needs three fields. It replaces whatever
                            // detEvento an earlier 3xxxx head set, so only the last accepted
                            // detail head in the input survives.
                            case "31000":
                                var detEventoMDFeEncerramento = new DetEventoMDFeEncerramento();
                                detEventoMDFeEncerramento.versao = lineSplit[1];
                                detEventoMDFeEncerramento.evEncMDFe = new evEncMDFe();
                                detEventoMDFeEncerramento.Line = "31000";
                                detEventoMDFeEncerramento.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 3)
                                {
                                    ProcessGenerateType(detEventoMDFeEncerramento.evEncMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    (eventoMDFe.infEvento as MDFeInfEvento).detEvento = detEventoMDFeEncerramento;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '31000' deve possuir 3 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Driver-inclusion detail head; a following 32100 line supplies its
                            // condutor.
                            case "32000":
                                var detEventoMDFeInclusaoDeCondutor = new DetEventoMDFeInclusaoDeCondutor();
                                detEventoMDFeInclusaoDeCondutor.versao = lineSplit[1];
                                detEventoMDFeInclusaoDeCondutor.evIncCondutorMDFe = new evIncCondutorMDFe();
                                detEventoMDFeInclusaoDeCondutor.Line = "32000";
                                detEventoMDFeInclusaoDeCondutor.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 3)
                                {
                                    ProcessGenerateType(detEventoMDFeInclusaoDeCondutor.evIncCondutorMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    (eventoMDFe.infEvento as MDFeInfEvento).detEvento = detEventoMDFeInclusaoDeCondutor;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '32000' deve possuir 3 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Driver record for the current 32000 detail.
                            case "32100":
                                var condutor = new CondutorMDFe();
                                condutor.Line = "32100";
                                condutor.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 3)
                                {
                                    // The cast needs the current detEvento to be a
                                    // driver-inclusion detail from 32000. Otherwise as yields
                                    // null, the member access throws, and the catch reports it. A
                                    // second 32100 overwrites the driver set by the first.
                                    ProcessGenerateType(condutor, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFeInclusaoDeCondutor).evIncCondutorMDFe.condutor = condutor;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '32100' deve possuir 3 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Document-inclusion detail head, which needs six fields; its
                            // documents come from the 33100 lines that follow.
                            case "33000":
                                var detEventoMDFeInclusaoDFe = new DetEventoMDFeInclusaoDFe();
                                detEventoMDFeInclusaoDFe.versao = lineSplit[1];
                                detEventoMDFeInclusaoDFe.evIncDFeMDFe = new evIncDFeMDFe();
                                detEventoMDFeInclusaoDFe.Line = "33000";
                                detEventoMDFeInclusaoDFe.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 6)
                                {
                                    ProcessGenerateType(detEventoMDFeInclusaoDFe.evIncDFeMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    (eventoMDFe.infEvento as MDFeInfEvento).detEvento = detEventoMDFeInclusaoDFe;

                                    // Makes sure infDoc is a list so that 33100 lines can append
                                    // to it. A non-null value already set by ProcessGenerateType
                                    // is kept.
                                    if (detEventoMDFeInclusaoDFe.evIncDFeMDFe.infDoc == null)
                                    {
                                        detEventoMDFeInclusaoDFe.evIncDFeMDFe.infDoc = new System.Collections.ArrayList();
                                    }
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '32000' deve possuir 6 campos.");

                                    listError.Add(error);
                                }

                                break;
                            // Each accepted 33100 line appends one InfDocMDFe to the infDoc list
                            // of the current 33000 detail. Without a preceding 33000 detail, the
                            // cast yields null and the catch reports the exception.
                            case "33100":

                                var infDocMDFe = new InfDocMDFe();
                                infDocMDFe.Line = "33100";
                                infDocMDFe.LineNumber = numeroLinha.ToString();

                                // Four fields, code included, are required before the document is
                                // processed and appended.
                                if (lineSplit.Length >= 4)
                                {
                                    ProcessGenerateType(infDocMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFeInclusaoDFe).evIncDFeMDFe.infDoc.Add(infDocMDFe);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '32100' deve possuir 4 campos.");

                                    listError.Add(error);
                                }
                                break;

                            // Payment-of-transport-operation detail head. Its payment entries come
                            // from 34100 lines, and their components, terms and bank data come
                            // from 34110–34150.
                            case "34000":

                                var detEventoMDFePagamentoOperacaoTransporte = new DetEventoMDFePagamentoOperacaoTransporte();
                                detEventoMDFePagamentoOperacaoTransporte.versao = lineSplit[1];
                                detEventoMDFePagamentoOperacaoTransporte.evPagtoOperMDFe = new EvPagtoOperMDFe();
                                // infViagens must exist before the second ProcessGenerateType
                                // call, which targets it.
                                detEventoMDFePagamentoOperacaoTransporte.evPagtoOperMDFe.infViagens = new infViagens();
                                detEventoMDFePagamentoOperacaoTransporte.Line = "34000";
                                detEventoMDFePagamentoOperacaoTransporte.LineNumber = numeroLinha.ToString();
                                if (lineSplit.Length >= 6)
                                {
                                    // The same field array is processed twice, once into
                                    // evPagtoOperMDFe and once into its infViagens, so both
                                    // objects draw their values from this one line.
                                    ProcessGenerateType(detEventoMDFePagamentoOperacaoTransporte.evPagtoOperMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    ProcessGenerateType(detEventoMDFePagamentoOperacaoTransporte.evPagtoOperMDFe.infViagens, lineSplit, numeroLinha, removeEmptySpaces);
                                    (eventoMDFe.infEvento as MDFeInfEvento).detEvento = detEventoMDFePagamentoOperacaoTransporte;

                                    // Makes sure infPag is a list for the 34100 lines that follow;
                                    // a list already set by ProcessGenerateType is kept.
                                    if (detEventoMDFePagamentoOperacaoTransporte.evPagtoOperMDFe.infPag == null)
                                    {
                                        detEventoMDFePagamentoOperacaoTransporte.evPagtoOperMDFe.infPag = new System.Collections.ArrayList();
                                    }
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '34000' deve possuir 4 campos.");

                                    listError.Add(error);
                                }

                                break;
                            // Payment entry for the current 34000 detail. The counter is advanced
                            // here so that the following 34110–34150 lines find this entry.
                            case "34100":

                                var infPagMDFe = new InfPagMDFe();
                                infPagMDFe.Line = "34100";
                                infPagMDFe.LineNumber = numeroLinha.ToString();
                                numeroPagamento += 1;

                                if (lineSplit.Length >= 4)
                                {
                                    // The entry is appended to infPag through a cast of the
                                    // current detEvento. If the current detEvento is not a 34000
                                    // payment detail, the cast yields null and the catch reports
                                    // it.
                                    ProcessGenerateType(infPagMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFePagamentoOperacaoTransporte).evPagtoOperMDFe.infPag.Add(infPagMDFe);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infPag", string.Empty,
                                        "Linha '34100' deve possuir 4 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Payment component, appended to the Comp list of the latest payment
                            // entry.
                            case "34110":

                                var comp = new CompMDFe();
                                comp.Line = "34110";
                                comp.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 3)
                                {
                                    // The ArrayList element is cast back to InfPagMDFe to reach
                                    // Comp. Comp is not created here, so it must already exist on
                                    // the payment object.
                                    ProcessGenerateType(comp, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFePagamentoOperacaoTransporte).evPagtoOperMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).Comp.Add(comp);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "Comp", string.Empty,
                                        "Linha '32000' deve possuir 2 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Payment term, appended to the infPrazo list of the latest payment
                            // entry, which infPrazo is not created here either.
                            case "34120":

                                var infPrazo = new InfPrazoMDFe();
                                infPrazo.Line = "34120";
                                infPrazo.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 4)
                                {
                                    ProcessGenerateType(infPrazo, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFePagamentoOperacaoTransporte).evPagtoOperMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).infPrazo.Add(infPrazo);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infPrazo", string.Empty,
                                        "Linha '32100' deve possuir 4 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Bank data given by code. The 34130, 34140 and 34150 records all
                            // write the single InfBanc slot of the latest payment, so the last one
                            // for that payment wins. For example, 34130 followed by 34150 leaves
                            // an InfBancPix.
                            case "34130":

                                var infBancCod = new InfBancCod();
                                infBancCod.Line = "34130";
                                infBancCod.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 3)
                                {
                                    ProcessGenerateType(infBancCod, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFePagamentoOperacaoTransporte).evPagtoOperMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).InfBanc = infBancCod;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infBanc", string.Empty,
                                        "Linha '34130' deve possuir 2 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // This InfBancCnpjIpef variant of the bank data needs only two fields,
                            // code included, and replaces any earlier bank data on the latest
                            // payment.
                            case "34140":

                                var infBancCnpjIpef = new InfBancCnpjIpef();
                                infBancCnpjIpef.Line = "34140";
                                infBancCnpjIpef.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 2)
                                {
                                    ProcessGenerateType(infBancCnpjIpef, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFePagamentoOperacaoTransporte).evPagtoOperMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).InfBanc = infBancCnpjIpef;

                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infBanc", string.Empty,
                                        "Linha '34140' deve possuir 1 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // This InfBancPix variant of the bank data also needs two fields and
                            // replaces any earlier InfBanc on the latest payment.
                            case "34150":

                                var infBancPix = new InfBancPix();
                                infBancPix.Line = "34150";
                                infBancPix.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 2)
                                {
                                    ProcessGenerateType(infBancPix, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFePagamentoOperacaoTransporte).evPagtoOperMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).InfBanc = infBancPix;

                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infBanc", string.Empty,
                                        "Linha '34150' deve possuir 1 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Service-confirmation detail, which needs four fields and has no
                            // child records.
                            case "35000":
                                var detEventoMDFeConfirmacaoServicoTransporte = new DetEventoMDFeConfirmacaoServicoTransporte();
                                detEventoMDFeConfirmacaoServicoTransporte.versao = lineSplit[1];
                                detEventoMDFeConfirmacaoServicoTransporte.evConfirmaServMDFe = new EvConfirmaServMDFe();
                                detEventoMDFeConfirmacaoServicoTransporte.Line = "35000";
                                detEventoMDFeConfirmacaoServicoTransporte.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 4)
                                {
                                    ProcessGenerateType(detEventoMDFeConfirmacaoServicoTransporte.evConfirmaServMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    (eventoMDFe.infEvento as MDFeInfEvento).detEvento = detEventoMDFeConfirmacaoServicoTransporte;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '35000' deve possuir 3 campos.");

                                    listError.Add(error);
                                }
                                break;

                            // Payment-alteration detail. It mirrors 34000 but has no infViagens,
                            // and its children use the 36100–36150 codes.
                            case "36000":

                                var detEventoMDFeAlteracaoPagamentoOperacaoTransporte = new DetEventoMDFeAlteracaoPagamentoOperacaoTransporte();
                                detEventoMDFeAlteracaoPagamentoOperacaoTransporte.versao = lineSplit[1];
                                detEventoMDFeAlteracaoPagamentoOperacaoTransporte.evAlteracaoPagtoServMDFe = new EvAlteracaoPagtoServMDFe();
                                detEventoMDFeAlteracaoPagamentoOperacaoTransporte.Line = "36000";
                                detEventoMDFeAlteracaoPagamentoOperacaoTransporte.LineNumber = numeroLinha.ToString();
                                if (lineSplit.Length >= 4)
                                {
                                    ProcessGenerateType(detEventoMDFeAlteracaoPagamentoOperacaoTransporte.evAlteracaoPagtoServMDFe, lineSplit, numeroLinha, removeEmptySpaces);
                                    (eventoMDFe.infEvento as MDFeInfEvento).detEvento = detEventoMDFeAlteracaoPagamentoOperacaoTransporte;

                                    // Makes sure infPag is a list for the 36100 lines that follow;
                                    // a list already set by ProcessGenerateType is kept.
                                    if (detEventoMDFeAlteracaoPagamentoOperacaoTransporte.evAlteracaoPagtoServMDFe.infPag == null)
                                    {
                                        detEventoMDFeAlteracaoPagamentoOperacaoTransporte.evAlteracaoPagtoServMDFe.infPag = new System.Collections.ArrayList();
                                    }
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "detEvento", string.Empty,
                                        "Linha '34000' deve possuir 4 campos.");

                                    listError.Add(error);
                                }

                                break;
                            // This payment entry shares numeroPagamento with 34100. The index used
                            // by 36110–36150 therefore counts every payment line in the input, of
                            // both kinds.
                            case "36100":

                                var infPagMDFe2 = new InfPagMDFe();
                                infPagMDFe2.Line = "36100";
                                infPagMDFe2.LineNumber = numeroLinha.ToString();
                                numeroPagamento += 1;

                                if (lineSplit.Length >= 4)
                                {
                                    // The entry is appended only when the current detEvento is a
                                    // 36000 alteration detail; otherwise the null from as throws
                                    // and is reported.
                                    ProcessGenerateType(infPagMDFe2, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFeAlteracaoPagamentoOperacaoTransporte).evAlteracaoPagtoServMDFe.infPag.Add(infPagMDFe2);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infPag", string.Empty,
                                        "Linha '34100' deve possuir 4 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Component for the latest payment of the alteration detail, appended
                            // to that payment's Comp list.
                            case "36110":

                                var comp2 = new CompMDFe();
                                comp2.Line = "36110";
                                comp2.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 3)
                                {
                                    ProcessGenerateType(comp2, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFeAlteracaoPagamentoOperacaoTransporte).evAlteracaoPagtoServMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).Comp.Add(comp2);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "Comp", string.Empty,
                                        "Linha '32000' deve possuir 2 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Term for the latest payment of the alteration detail, appended to
                            // that payment's infPrazo list.
                            case "36120":

                                var infPrazo2 = new InfPrazoMDFe();
                                infPrazo2.Line = "36120";
                                infPrazo2.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 4)
                                {
                                    ProcessGenerateType(infPrazo2, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFeAlteracaoPagamentoOperacaoTransporte).evAlteracaoPagtoServMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).infPrazo.Add(infPrazo2);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infPrazo", string.Empty,
                                        "Linha '32100' deve possuir 4 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Bank data given by code for the latest alteration payment. As with
                            // 34130–34150, the 36130–36150 records share one InfBanc slot, and the
                            // last one wins.
                            case "36130":

                                var infBancCod2 = new InfBancCod();
                                infBancCod2.Line = "36130";
                                infBancCod2.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 3)
                                {
                                    ProcessGenerateType(infBancCod2, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFeAlteracaoPagamentoOperacaoTransporte).evAlteracaoPagtoServMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).InfBanc = infBancCod2;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infBanc", string.Empty,
                                        "Linha '34130' deve possuir 2 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // InfBancCnpjIpef variant for the alteration payment; two fields, and
                            // it replaces any earlier InfBanc.
                            case "36140":

                                var infBancCnpjIpef2 = new InfBancCnpjIpef();
                                infBancCnpjIpef2.Line = "36140";
                                infBancCnpjIpef2.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 2)
                                {
                                    ProcessGenerateType(infBancCnpjIpef2, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFeAlteracaoPagamentoOperacaoTransporte).evAlteracaoPagtoServMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).InfBanc = infBancCnpjIpef2;

                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infBanc", string.Empty,
                                        "Linha '34140' deve possuir 1 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // InfBancPix variant for the alteration payment; two fields, and it
                            // replaces any earlier InfBanc.
                            case "36150":

                                var infBancPix2 = new InfBancPix();
                                infBancPix2.Line = "36150";
                                infBancPix2.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 2)
                                {
                                    ProcessGenerateType(infBancPix2, lineSplit, numeroLinha, removeEmptySpaces);
                                    ((((eventoMDFe.infEvento as MDFeInfEvento).detEvento as DetEventoMDFeAlteracaoPagamentoOperacaoTransporte).evAlteracaoPagtoServMDFe.infPag[numeroPagamento - 1]) as InfPagMDFe).InfBanc = infBancPix2;

                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], "infBanc", string.Empty,
                                        "Linha '34150' deve possuir 1 campos.");

                                    listError.Add(error);
                                }
                                break;

                            // Creates the additional-data holder once; a repeated 50000 keeps the
                            // existing holder and its lists. Any 50100, 50110 or 50150 line before
                            // it finds dadosAdic null, and the resulting exception is reported.
                            case "50000":
                                if (eventoMDFe.dadosAdic == null)
                                {
                                    eventoMDFe.dadosAdic = new DadosAdicVO();
                                }
                                break;

                            // Each accepted 50100 line adds one email entry, and later 50110 lines
                            // modify the most recent one.
                            case "50100":
                                var b2bEmailFields = new B2BEmailFields();
                                b2bEmailFields.Line = "50100";
                                b2bEmailFields.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 3)
                                {
                                    ProcessGenerateType(b2bEmailFields, lineSplit, numeroLinha, removeEmptySpaces);
                                    eventoMDFe.dadosAdic.b2bEmailList.Add(b2bEmailFields);
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], string.Empty, string.Empty,
                                        "Linha '50100' deve possuir 3 campos.");

                                    listError.Add(error);
                                }
                                break;

                            // Sets the file type of the most recently added email entry after
                            // checking it against "0", "1" and "2" with IsEqualsAny. For example,
                            // "3" yields an error and leaves the entry unchanged. With no prior
                            // 50100, Last() throws on the empty list, and the catch reports it.
                            case "50110":
                                if (lineSplit.Length >= 2)
                                {
                                    var fileType = lineSplit[1].ToString();

                                    if (!fileType.IsEqualsAny("0", "1", "2"))
                                    {
                                        var error = new TransformError(numeroLinha, lineSplit[0], string.Empty, string.Empty,
                                               $"Campo 'FileType' inválido. Enviado: {fileType}. Esperado: '0', '1' ou '2'.");
                                        listError.Add(error);
                                    }
                                    else
                                    {
                                        eventoMDFe.dadosAdic.b2bEmailList.Last().FileType = fileType;
                                    }

                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], string.Empty, string.Empty,
                                        "Linha '10100' deve possuir 1 campo.");

                                    listError.Add(error);
                                }

                                break;
                            // Directory entries are added first and counted afterwards. The 11th
                            // accepted line is still kept, but it pushes Count to 11 and records
                            // an error; each further line records another error.
                            case "50150":
                                var b2bDirectory = new B2BDirectory();
                                b2bDirectory.Line = "50150";
                                b2bDirectory.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 2)
                                {
                                    ProcessGenerateType(b2bDirectory, lineSplit, numeroLinha, removeEmptySpaces);
                                    eventoMDFe.dadosAdic.b2bDirectory.Add(b2bDirectory);

                                    if (eventoMDFe.dadosAdic.b2bDirectory.Count > 10)
                                    {
                                        var error = new TransformError(numeroLinha, lineSplit[0], string.Empty, string.Empty,
                                        "Linha '50150' excedeu a quantidade máxima permitida. Deve aparecer no máximo 10 vezes.");

                                        listError.Add(error);
                                    }
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], string.Empty, string.Empty,
                                        "Linha '50150' deve possuir 2 campos.");

                                    listError.Add(error);
                                }
                                break;
                            // Time-limit record. The fields are processed into a temporary
                            // CancTempoLimite, and only its tempoLimite value is copied onto the
                            // event; the temporary object itself is not kept.
                            case "110000":

                                var cancTempoLimite = new CancTempoLimite();
                                cancTempoLimite.Line = "11000";
                                cancTempoLimite.LineNumber = numeroLinha.ToString();

                                if (lineSplit.Length >= 2)
                                {
                                    ProcessGenerateType(cancTempoLimite, lineSplit, numeroLinha, removeEmptySpaces);
                                    eventoMDFe.tempoLimite = cancTempoLimite.tempoLimite;
                                }
                                else
                                {
                                    var error = new TransformError(numeroLinha, lineSplit[0], string.Empty, string.Empty,
                                        "Linha '110000' deve possuir 2 campos.");

                                    listError.Add(error);
                                }
                                break;

                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception from this line becomes an error with the line number and
                        // record code, empty element and extra fields, and the exception's message
                        // as its text.
                        listError.Add(new TransformError(numeroLinha, lineSplit[0], string.Empty, string.Empty, ex.Message));
                    }

                    // The counter advances after the try/catch, so numbering moves on for failed
                    // lines too and stays aligned with array positions.
                    numeroLinha++;
                }
            }
        }
    }
}
