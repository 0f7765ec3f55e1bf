/*
 * Converts a text layout of a CTe event, one delimited record per line, into the caller's
 * CTeEventVO object graph. Each line is split and routed on its first field, the record code: 0000
 * is the header, 1000 is the event information, codes 2000 to 9500 build the event detail, and the
 * 5xxxx, 7xxxx and 110000 records add extra data. Field mapping is done by ProcessGenerateType
 * from the base class. Some records extend an object created by an earlier record, so the order of
 * lines matters. Lines that fail a field-count rule or throw are recorded in the caller's error
 * list, and processing goes on with the next line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Event
{
    /// <summary>
    /// Declares no fields of its own. The separator and ProcessGenerateType come from the base
    /// class, and every result is written into the objects the caller passes in.
    /// </summary>
    public class ConvertCTeEvent : AbstractTransformToXmlEvent
    {
        /// <summary>
        /// Iterates over the lines of the event, processes each line and fills the provided
        /// CTe event with its event information, event detail and additional data.
        /// Invalid lines are added to the error list.
        /// </summary>
        public void ConvertTxtToEventVO(string[] lines, CTeEventVO envEvento, List<TransformError> listError, bool removeEmptySpaces)
        {
            // One-based position counter. It is written into each object's LineNumber and into
            // every TransformError.
            var i = 1;

            foreach (var line in lines)
            {
                // Field 0 is the record code. The field counts checked below include the code, so
                // "3 fields" means the code plus two values.
                var lineSplit = line.Split(Separator);

                // The continue here also bypasses the i++ at the end of the loop body, so the
                // counter is not advanced for such a line.
                if (lineSplit.Length == 0)
                    continue;

                // The try covers one line at a time, so an exception on one record is turned into
                // an error entry and the next line is still processed.
                try
                {
                    var lineName = lineSplit[0];

                    // There is no default branch. An unknown code is ignored without an error, but
                    // it still advances the counter.
                    switch (lineName)
                    {
                        case "0000":
                            // Line and LineNumber are set before the field count is checked, so a
                            // rejected header still records its position.
                            envEvento.Line = "0000";
                            envEvento.LineNumber = i.ToString();

                            // The header needs exactly three fields. versao is set to "4.00" only
                            // when the header is accepted, so a malformed header leaves versao
                            // untouched.
                            if (lineSplit.Length == 3)
                            {
                                ProcessGenerateType(envEvento, lineSplit, i, removeEmptySpaces);
                                envEvento.versao = "4.00";
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "eventoCTe", string.Empty, $"Linha '0000' deve possuir 3 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "1000": // informacoes do evento
                            // An existing infEvento is reused rather than replaced. A repeated
                            // 1000 line refills the same object and keeps the detEvento and
                            // campoAdicional already attached to it.
                            if (envEvento.infEvento == null)
                            {
                                envEvento.infEvento = new CTeInfEventoVO();
                            }

                            envEvento.infEvento.Line = "1000";
                            envEvento.infEvento.LineNumber = i.ToString();

                            // Exactly nine fields are required. Eight or ten fields are both
                            // rejected.
                            if (lineSplit.Length == 9)
                            {
                                ProcessGenerateType(envEvento.infEvento, lineSplit, i, removeEmptySpaces);
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "infEvento", string.Empty, $"Linha '1000' deve possuir 9 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "2000": // evento de cancelamento
                            // Every detail case (2000 to 9500) follows the same pattern. First a
                            // placeholder is assigned, which drops any earlier detail even if this
                            // line later fails. Then the real object is built separately and
                            // swapped in only after it has been filled. This line dereferences
                            // infEvento, so a 2000 before any 1000 throws and is logged by the
                            // catch below.
                            envEvento.infEvento.detEvento = new DetEventoCTeCancelamentoVO();
                            var eventoCancelamento = new DetEventoCTeCancelamentoVO();
                            // The object was just constructed, so this check only makes sure the
                            // inner cancellation object exists before it is filled.
                            if (eventoCancelamento.evCancCTe == null)
                            {
                                eventoCancelamento.evCancCTe = new CTeEventoCancelamentoVO(); // cte de cancelamento                        
                            }

                            eventoCancelamento.Line = "2000";
                            eventoCancelamento.LineNumber = i.ToString();

                            // Exactly five fields are required.
                            if (lineSplit.Length == 5)
                            {
                                // The wrapper and its inner object are filled from the same split
                                // fields. Each takes whatever fields its own type maps.
                                ProcessGenerateType(eventoCancelamento, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoCancelamento.evCancCTe, lineSplit, i, removeEmptySpaces);
                                // This is reached only if both fills returned normally. If either
                                // threw, the empty placeholder set above remains as detEvento.
                                envEvento.infEvento.detEvento = eventoCancelamento;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '2000' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "3000": // evento de correcao - precisa mais linhas                        
                            // The correction event needs exactly three fields. Its individual
                            // corrections arrive on the following 3100 lines.
                            envEvento.infEvento.detEvento = new DetEventoCTeCCeVO();

                            var eventoCorrecao = new DetEventoCTeCCeVO();
                            if (eventoCorrecao.evCCeCTe == null)
                            {
                                eventoCorrecao.evCCeCTe = new CTeEventoCCeVO();
                            }


                            eventoCorrecao.Line = "3000";
                            eventoCorrecao.LineNumber = i.ToString();

                            if (lineSplit.Length == 3)
                            {
                                ProcessGenerateType(eventoCorrecao, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoCorrecao.evCCeCTe, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoCorrecao;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '3000' deve possuir 3 campos.");
                                listError.Add(error);
                            }

                            break;

                        case "3100":
                            // A 3100 line depends on a preceding 3000. The cast requires detEvento
                            // to be a DetEventoCTeCCeVO. For example, a 2000 followed by a 3100
                            // makes the cast throw, the catch records the exception message, and
                            // no correction is stored. The ArrayList is created lazily, so
                            // consecutive 3100 lines accumulate in file order.
                            if (((DetEventoCTeCCeVO)envEvento.infEvento.detEvento).evCCeCTe.infCorrecao == null)
                            {
                                ((DetEventoCTeCCeVO)envEvento.infEvento.detEvento).evCCeCTe.infCorrecao = new ArrayList();
                            }

                            var infCorrecaoVO = new infCorrecaoCCeCTe();
                            infCorrecaoVO.Line = "3100";
                            infCorrecaoVO.LineNumber = i.ToString();

                            // At least four fields are required. Longer lines are accepted and
                            // passed to ProcessGenerateType as they are.
                            if(lineSplit.Length >= 4)
                            { 
                                ProcessGenerateType(infCorrecaoVO, lineSplit, i, removeEmptySpaces);
                                ((DetEventoCTeCCeVO)envEvento.infEvento.detEvento).evCCeCTe.infCorrecao.Add(infCorrecaoVO);
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "infCorrecao", string.Empty, $"Linha '3100' deve possuir 4 ou 5 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "4000":
                            // The same placeholder-then-swap pattern applies. At least three
                            // fields are required.
                            envEvento.infEvento.detEvento = new DetEventoCTeRegMultimodalVO();

                            var eventoRegMultimodalVo = new DetEventoCTeRegMultimodalVO();
                            if (eventoRegMultimodalVo.evRegMultimodal == null)
                            {
                                eventoRegMultimodalVo.evRegMultimodal = new CTeEvRegMultimodalVO();
                            }

                            eventoRegMultimodalVo.Line = "4000";
                            eventoRegMultimodalVo.LineNumber = i.ToString();

                            if (lineSplit.Length >= 3)
                            {
                                ProcessGenerateType(eventoRegMultimodalVo, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoRegMultimodalVo.evRegMultimodal, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoRegMultimodalVo;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '4000' deve possuir 3 ou 4 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "5000":
                            // The same placeholder-then-swap pattern applies. At least three
                            // fields are required.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvPrestDesacordoVO();

                            var eventoPrestDesacordoVO = new DetEventoCTeEvPrestDesacordoVO();
                            if (eventoPrestDesacordoVO.evPrestDesacordo == null)
                            {
                                eventoPrestDesacordoVO.evPrestDesacordo = new CTeEvPrestDesacordoVO();
                            }

                            eventoPrestDesacordoVO.Line = "5000";
                            eventoPrestDesacordoVO.LineNumber = i.ToString();

                            if (lineSplit.Length >= 3)
                            {
                                ProcessGenerateType(eventoPrestDesacordoVO, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoPrestDesacordoVO.evPrestDesacordo, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoPrestDesacordoVO;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '5000' deve possuir 3 ou 4 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "5500":
                            // The same placeholder-then-swap pattern applies.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvCancPrestDesacordoVO();

                            var eventoCancPrestDesacordoVO = new DetEventoCTeEvCancPrestDesacordoVO();
                            if (eventoCancPrestDesacordoVO.evCancPrestDesacordo == null)
                            {
                                eventoCancPrestDesacordoVO.evCancPrestDesacordo = new CTeEvCancPrestDesacordoVO();
                            }

                            eventoCancPrestDesacordoVO.Line = "5500";
                            eventoCancPrestDesacordoVO.LineNumber = i.ToString();

                            // At least four fields are required, meaning the code plus three
                            // values.
                            if (lineSplit.Length >= 4)
                            {
                                ProcessGenerateType(eventoCancPrestDesacordoVO, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoCancPrestDesacordoVO.evCancPrestDesacordo, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoCancPrestDesacordoVO;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '5500' deve possuir 3 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "6000":
                            // The same placeholder-then-swap pattern applies. At least three
                            // fields are required.
                            envEvento.infEvento.detEvento = new DetEventoCTeGTVCCeVO();

                            var eventoGTVVO = new DetEventoCTeGTVCCeVO();
                            if (eventoGTVVO.evGTV == null)
                            {
                                eventoGTVVO.evGTV = new CTeEventoGTVVO();
                            }

                            eventoGTVVO.Line = "6000";
                            eventoGTVVO.LineNumber = i.ToString();

                            if (lineSplit.Length >= 3)
                            {
                                ProcessGenerateType(eventoGTVVO, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoGTVVO.evGTV, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoGTVVO;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '6000' deve possuir 3 ou 4 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "7000":
                            // The same placeholder-then-swap pattern applies. At least ten fields
                            // are required, and delivery items follow on 7100 lines.
                            envEvento.infEvento.detEvento = new DetEventoCTeCEVO();

                            var eventoCEVO = new DetEventoCTeCEVO();
                            if (eventoCEVO.evCECTe == null)
                            {
                                eventoCEVO.evCECTe = new CTeEventoCEVO();
                            }

                            eventoCEVO.Line = "7000";
                            eventoCEVO.LineNumber = i.ToString();

                            if (lineSplit.Length >= 10)
                            {
                                ProcessGenerateType(eventoCEVO, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoCEVO.evCECTe, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoCEVO;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '7000' deve possuir 10 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "7100":
                            // A 7100 line depends on a preceding 7000, since the cast requires a
                            // DetEventoCTeCEVO. Any other detail type throws and is logged by the
                            // catch. The infEntrega list is created on the first item, and later
                            // items are appended in order.
                            if (((DetEventoCTeCEVO)envEvento.infEvento.detEvento).evCECTe.infEntrega == null)
                            {
                                ((DetEventoCTeCEVO)envEvento.infEvento.detEvento).evCECTe.infEntrega = new ArrayList();
                            }

                            var infEntregaVO = new infEntregaCECTe();
                            infEntregaVO.Line = "7100";
                            infEntregaVO.LineNumber = i.ToString();

                            // Only the code and one value are needed.
                            if (lineSplit.Length >= 2)
                            {
                                ProcessGenerateType(infEntregaVO, lineSplit, i, removeEmptySpaces);
                                ((DetEventoCTeCEVO)envEvento.infEvento.detEvento).evCECTe.infEntrega.Add(infEntregaVO);
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "infEntrega", string.Empty, $"Linha '7100' deve possuir 1 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "8000":
                            // The same placeholder-then-swap pattern applies. At least five fields
                            // are required.
                            envEvento.infEvento.detEvento = new DetEventoCTeCancCEVO();

                            var eventoCancCEVO = new DetEventoCTeCancCEVO();
                            if (eventoCancCEVO.evCancCECTe == null)
                            {
                                eventoCancCEVO.evCancCECTe = new CTeEventoCancCEVO();
                            }

                            eventoCancCEVO.Line = "8000";
                            eventoCancCEVO.LineNumber = i.ToString();

                            if (lineSplit.Length >= 5)
                            {
                                ProcessGenerateType(eventoCancCEVO, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoCancCEVO.evCancCECTe, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoCancCEVO;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '8000' deve possuir 5 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "9000":
                            // The same placeholder-then-swap pattern applies.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvIECTeVO();

                            var eventoIECTeVO = new DetEventoCTeEvIECTeVO();
                            if (eventoIECTeVO.evIECTe == null)
                            {
                                eventoIECTeVO.evIECTe = new CTeEvIECTeVO();
                            }

                            eventoIECTeVO.Line = "9000";
                            eventoIECTeVO.LineNumber = i.ToString();

                            // At least twelve fields are required, and delivery items follow on
                            // 9100 lines.
                            if (lineSplit.Length >= 12)
                            {
                                ProcessGenerateType(eventoIECTeVO, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoIECTeVO.evIECTe, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoIECTeVO;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '9000' deve possuir 11 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "9100":
                            // A 9100 line depends on a preceding 9000, since the cast requires a
                            // DetEventoCTeEvIECTeVO. Items accumulate in file order.
                            if (((DetEventoCTeEvIECTeVO)envEvento.infEvento.detEvento).evIECTe.infEntrega == null)
                            {
                                ((DetEventoCTeEvIECTeVO)envEvento.infEvento.detEvento).evIECTe.infEntrega = new ArrayList();
                            }

                            var infEntregaIeCTeVO = new infEntregaIECTe();
                            infEntregaIeCTeVO.Line = "9100";
                            infEntregaIeCTeVO.LineNumber = i.ToString();

                            if (lineSplit.Length >= 2)
                            {
                                ProcessGenerateType(infEntregaIeCTeVO, lineSplit, i, removeEmptySpaces);
                                ((DetEventoCTeEvIECTeVO)envEvento.infEvento.detEvento).evIECTe.infEntrega.Add(infEntregaIeCTeVO);
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "infEntrega", string.Empty, $"Linha '9100' deve possuir 1 campos");
                                listError.Add(error);
                            }
                            break;

                        case "9500":
                            // The same placeholder-then-swap pattern applies. At least five fields
                            // are required.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvCancIECTeVO();

                            var eventoCancIECTeVO = new DetEventoCTeEvCancIECTeVO();
                            if (eventoCancIECTeVO.evCancIECTe == null)
                            {
                                eventoCancIECTeVO.evCancIECTe = new CTeEvCancIECTeVO();
                            }

                            eventoCancIECTeVO.Line = "9500";
                            eventoCancIECTeVO.LineNumber = i.ToString();

                            if (lineSplit.Length >= 5)
                            {
                                ProcessGenerateType(eventoCancIECTeVO, lineSplit, i, removeEmptySpaces);
                                ProcessGenerateType(eventoCancIECTeVO.evCancIECTe, lineSplit, i, removeEmptySpaces);
                                envEvento.infEvento.detEvento = eventoCancIECTeVO;
                            }
                            else
                            {
                                var error = new TransformError(i, lineSplit[0], "detEvento", string.Empty, $"Linha '9500' deve possuir 4 campos.");
                                listError.Add(error);
                            }
                            break;

                        case "50000": // Campo adicionais de observacao 
                            // The 50000 record only opens the additional-data block. A repeated
                            // 50000 is ignored, so entries already collected by earlier 50100 or
                            // 50150 lines are kept.
                            if (envEvento.dadosAdic != null)
                                break;

                            envEvento.dadosAdic = new DadosAdicVO();
                            break;

                        case "50100":
                            // Each 50100 line adds a new e-mail entry. It relies on dadosAdic from
                            // a preceding 50000. Without it, the Add below throws and the catch
                            // records the error.
                            var b2BEmailFields = new B2BEmailFields();
                            b2BEmailFields.Line = "50100";
                            b2BEmailFields.LineNumber = i.ToString();

                            if (lineSplit.Length >= 3)
                            {
                                ProcessGenerateType(b2BEmailFields, lineSplit, i, removeEmptySpaces);
                                envEvento.dadosAdic.b2bEmailList.Add(b2BEmailFields);
                            }
                            else
                            {
                                var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, $"Linha '50100' deve possuir 3 campos.");
                                listError.Add(erro);
                            }
                            break;

                        case "50110":
                            // A 50110 line modifies the most recent 50100 entry instead of
                            // creating its own object, so it must follow a 50100.
                            if (lineSplit.Length >= 2)
                            {
                                var fileType = lineSplit[1].ToString();
                                // Only "0", "1" or "2" are accepted. On rejection the break leaves
                                // the switch and the entry keeps its previous FileType. The
                                // counter still advances, because i++ sits after the try.
                                if (!fileType.IsEqualsAny("0", "1", "2"))
                                {
                                    var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, string.Format("Campo 'FileType' inválido. Enviado: {0}. Esperado: '0', '1' ou '2'.", fileType));
                                    listError.Add(erro);
                                    break;
                                }

                                // Last() throws InvalidOperationException when no 50100 entry has
                                // been added yet. That exception is caught and logged with its
                                // message.
                                envEvento.dadosAdic.b2bEmailList.Last().FileType = fileType;
                            }
                            else
                            {
                                var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, $"Linha '10100' deve possuir 1 campo.");
                                listError.Add(erro);
                            }
                            break;

                        case "50150":
                            var diretorioExecucao = new B2BDirectory();
                            diretorioExecucao.Line = "50150";
                            diretorioExecucao.LineNumber = i.ToString();

                            if (lineSplit.Length >= 2)
                            {
                                ProcessGenerateType(diretorioExecucao, lineSplit, i, removeEmptySpaces);
                                envEvento.dadosAdic.b2bDirectory.Add(diretorioExecucao);
                                // The entry is added before the count is checked. For example, ten
                                // 50150 lines pass, and on the eleventh Count becomes 11, so an
                                // error is recorded but the eleventh directory stays in the list.
                                if (envEvento.dadosAdic.b2bDirectory.Count > 10)
                                {
                                    var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, $"Linha '50150' excedeu a quantidade máxima permitida. Deve aparecer no máximo 10 vezes.");
                                    listError.Add(erro);
                                }
                            }
                            else
                            {
                                var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, $"Linha '50150' deve possuir 2 campos.");
                                listError.Add(erro);
                            }
                            break;

                        case "70000":
                            // campoAdicional hangs off infEvento, so this record needs a preceding
                            // 1000. A repeated 70000 keeps the existing object and its values.
                            if (envEvento.infEvento.campoAdicional != null)
                                break;

                            envEvento.infEvento.campoAdicional = new CampoAdicionalCTe();
                            break;

                        case "70100":
                            // Exactly two fields are required: the code and the reason.
                            if (lineSplit.Length == 2)
                            {
                                var motivo = lineSplit[1].ToString();
                                // A blank reason records an error, but execution falls through.
                                // The blank value is still stored next to the logged error.
                                if (string.IsNullOrWhiteSpace(motivo))
                                {
                                    var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, string.Format("Campo 'Motivo' inválido.", motivo));
                                    listError.Add(erro);
                                }

                                // The reason is stored only if a 70000 line already created
                                // campoAdicional. Otherwise this throws and is logged by the
                                // catch.
                                envEvento.infEvento.campoAdicional.Motivo = motivo;
                            }
                            else
                            {
                                var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, $"Linha '70100' deve possuir 2 campo.");
                                listError.Add(erro);
                            }
                            break;

                        case "70200":
                            // Exactly two fields are required: the code and the value.
                            if (lineSplit.Length == 2)
                            {
                                var comprovanteEntrega = lineSplit[1].ToString();
                                // A blank value follows the same rule as 70100: an error is logged
                                // and the value is still assigned.
                                if (string.IsNullOrWhiteSpace(comprovanteEntrega))
                                {
                                    var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, string.Format("Campo 'Motivo' inválido.", comprovanteEntrega));
                                    listError.Add(erro);
                                }

                                // A preceding 70000 is required here as well. Otherwise the null
                                // dereference is caught and logged.
                                envEvento.infEvento.campoAdicional.ComprovanteEntrega = comprovanteEntrega;
                            }
                            else
                            {
                                var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, $"Linha '70200' deve possuir 2 campo.");
                                listError.Add(erro);
                            }
                            break;

                        case "110000": //cancela por tempo limite
                            // The line is parsed into a temporary object. Only its tempoLimite
                            // value is copied onto the event, and the temporary object is
                            // discarded.
                            var tempoLimiteVO = new CancTempoLimite();
                            tempoLimiteVO.Line = "110000";
                            tempoLimiteVO.LineNumber = i.ToString();

                            if (lineSplit.Length >= 2)
                            {
                                ProcessGenerateType(tempoLimiteVO, lineSplit, i, removeEmptySpaces);
                                envEvento.tempoLimite = tempoLimiteVO.tempoLimite;
                            }
                            else
                            {
                                var erro = new TransformError(i, lineSplit[0], string.Empty, string.Empty, $"Linha '110000' deve possuir 2 campos.");
                                listError.Add(erro);
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Any exception from the line becomes an error carrying the exception's
                    // message, with the element name left empty. The loop then continues with the
                    // next line.
                    listError.Add(new TransformError(i, lineSplit[0], string.Empty, string.Empty, e.Message));
                }
                // This runs after both a normal pass and a caught exception. As a result,
                // LineNumber values reflect each line's position among all lines not skipped by
                // the continue above.
                i++;
            }
        }
    }
}
