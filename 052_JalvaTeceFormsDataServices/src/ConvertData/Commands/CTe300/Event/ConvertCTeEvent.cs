/*
 * Turns a line-based text layout for a CTe event into a CTeEventVO object graph, using the first
 * field of each line as a record code. ConvertTxtToEventVO walks the lines in order. For each line
 * it creates or reuses the matching node on envEvento and hands the line's fields to the inherited
 * ProcessGenerateType for that node. Record order matters because later records reach their
 * parents through envEvento: a 1000 line must precede event records, a detail record must precede
 * its 3100 or 7100 children, and 50000 or 70000 must precede their sub-records. Problems are never
 * thrown to the caller; they are appended to listError with the 1-based line number, and parsing
 * continues.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Event
{

    /// <summary>
    /// Fills a CTeEventVO from text lines. Mapping of field values is left to the inherited
    /// ProcessGenerateType; this class decides, per record code, which object receives the fields
    /// and how many fields the line must have.
    /// </summary>
    public class ConvertCTeEvent : AbstractTransformToXmlEvent
    {
        /// <summary>
        /// envEvento is changed in place and listError collects every problem, so callers inspect
        /// the list rather than catching exceptions. removeEmptySpaces is not used here beyond
        /// being passed unchanged to every ProcessGenerateType call.
        /// </summary>
        public void ConvertTxtToEventVO(string[] lines, CTeEventVO envEvento, List<TransformError> listError, bool removeEmptySpaces)
        {
            // 1-based counter of the current input line. It is stored as text in each node's
            // LineNumber and passed to every TransformError.
            int indexLine = 1;
            // Lines are handled strictly in input order, and each record may depend on nodes
            // created by earlier ones.
            foreach (string line in lines)
            {
                string[] fields = line.Split(AbstractTransformToXml.Separator);

                // string.Split always returns at least one element, so this test holds for every
                // line, including an empty one, and indexLine advances once per line.
                if (fields.Length > 0)
                {
                    try
                    {
                        // Codes not listed below match no case and are skipped without an error.
                        // Every field count checked below includes the record code held in
                        // fields[0].
                        switch (fields[0])
                        {
                            case "0000":

                                // Line and LineNumber are set before the field-count check, so
                                // they are recorded even when the line is rejected.
                                envEvento.Line = "0000";
                                envEvento.LineNumber = indexLine.ToString();
                                // Exactly three fields are required, meaning the code plus two
                                // values. With any other count an error is recorded and the root
                                // is not passed to ProcessGenerateType.
                                if (fields.Length == 3)
                                {
                                    this.ProcessGenerateType(envEvento, fields, indexLine, removeEmptySpaces);
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "eventoCTe", string.Empty, "Linha '0000' deve possuir 3 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "1000":

                                // Reusing an existing infEvento means a repeated 1000 line updates
                                // the same node and keeps the detEvento or campoAdicional already
                                // attached to it.
                                if (envEvento.infEvento == null)
                                {
                                    envEvento.infEvento = new CTeInfEventoVO();
                                }

                                envEvento.infEvento.Line = "1000";
                                envEvento.infEvento.LineNumber = indexLine.ToString();

                                // Exactly nine fields are required here, the code plus eight
                                // values.
                                if (fields.Length == 9)
                                {
                                    this.ProcessGenerateType(envEvento.infEvento, fields, indexLine, removeEmptySpaces);
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "infEvento", string.Empty, "Linha '1000' deve possuir 9 campos.");
                                    listError.Add(error);
                                }
                                break;
                            case "2000":

                                // detEvento is first set to a fresh empty instance, and the
                                // populated object built below replaces it only when the field
                                // count passes. A rejected 2000 line therefore leaves an empty
                                // cancellation detail in place. With no earlier 1000 line,
                                // infEvento is null, this access throws, and the catch records the
                                // exception message.
                                envEvento.infEvento.detEvento = new DetEventoCTeCancelamentoVO();
                                DetEventoCTeCancelamentoVO evCancelCTe = new DetEventoCTeCancelamentoVO();
                                // The inner evCancCTe node is created here only when the new
                                // wrapper does not already hold one.
                                if (evCancelCTe.evCancCTe == null)
                                {
                                    evCancelCTe.evCancCTe = new CTeEventoCancelamentoVO();
                                }

                                evCancelCTe.Line = "2000";
                                evCancelCTe.LineNumber = indexLine.ToString();

                                if (fields.Length == 5)
                                {
                                    // The same field array goes first to the wrapper and then to
                                    // its inner evCancCTe node.
                                    this.ProcessGenerateType(evCancelCTe, fields, indexLine, removeEmptySpaces);
                                    this.ProcessGenerateType(evCancelCTe.evCancCTe, fields, indexLine, removeEmptySpaces);

                                    // Attaching only after both calls return means that an
                                    // exception in either call leaves the empty instance from
                                    // above on infEvento.
                                    envEvento.infEvento.detEvento = evCancelCTe;
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "detEvento", string.Empty, "Linha '2000' deve possuir 5 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "3000":

                                // Same pattern as 2000. A later 3000 line replaces detEvento with
                                // a new object, so 3100 corrections always attach to the most
                                // recent 3000 line.
                                envEvento.infEvento.detEvento = new DetEventoCTeCCeVO();
                                DetEventoCTeCCeVO evCCeCTe = new DetEventoCTeCCeVO();
                                if (evCCeCTe.evCCeCTe == null)
                                {
                                    evCCeCTe.evCCeCTe = new CTeEventoCCeVO();
                                }

                                evCCeCTe.Line = "3000";
                                evCCeCTe.LineNumber = indexLine.ToString();

                                // Exactly three fields are required for the correction-letter
                                // header.
                                if (fields.Length == 3)
                                {
                                    this.ProcessGenerateType(evCCeCTe, fields, indexLine, removeEmptySpaces);
                                    this.ProcessGenerateType(evCCeCTe.evCCeCTe, fields, indexLine, removeEmptySpaces);

                                    envEvento.infEvento.detEvento = evCCeCTe;
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "detEvento", string.Empty, "Linha '3000' deve possuir 3 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "3100":

                                // The as cast yields null when detEvento is not a
                                // DetEventoCTeCCeVO, for example when no 3000 line came first or
                                // another event code came after it. The member access then throws
                                // and the catch reports this line.
                                if ((envEvento.infEvento.detEvento as DetEventoCTeCCeVO).evCCeCTe.infCorrecao == null)
                                {
                                    (envEvento.infEvento.detEvento as DetEventoCTeCCeVO).evCCeCTe.infCorrecao = new ArrayList();
                                }

                                // Each 3100 line adds one correction entry, appended in file order
                                // to the infCorrecao list.
                                infCorrecaoCCeCTe infCorrecao = new infCorrecaoCCeCTe();

                                infCorrecao.Line = "3100";
                                infCorrecao.LineNumber = indexLine.ToString();

                                // At least four fields are required and longer lines also pass,
                                // which covers the 4 or 5 given in the message.
                                if (fields.Length >= 4)
                                {
                                    this.ProcessGenerateType(infCorrecao, fields, indexLine, removeEmptySpaces);

                                    (envEvento.infEvento.detEvento as DetEventoCTeCCeVO).evCCeCTe.infCorrecao.Add(infCorrecao);
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "infCorrecao", string.Empty, "Linha '3100' deve possuir 4 ou 5 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "4000":

                                // 4000, 5000 and 6000 follow the 2000 pattern with a minimum of
                                // three fields. Each replaces whatever event detail an earlier
                                // line set, so infEvento carries a single detail object, the one
                                // from the last detail record.
                                envEvento.infEvento.detEvento = new DetEventoCTeRegMultimodalVO();
                                DetEventoCTeRegMultimodalVO evMultimodal = new DetEventoCTeRegMultimodalVO();
                                if (evMultimodal.evRegMultimodal == null)
                                {
                                    evMultimodal.evRegMultimodal = new CTeEvRegMultimodalVO();
                                }

                                evMultimodal.Line = "4000";
                                evMultimodal.LineNumber = indexLine.ToString();

                                // Lines with three or more fields pass; only shorter ones are
                                // reported.
                                if (fields.Length >= 3)
                                {
                                    this.ProcessGenerateType(evMultimodal, fields, indexLine, removeEmptySpaces);
                                    this.ProcessGenerateType(evMultimodal.evRegMultimodal, fields, indexLine, removeEmptySpaces);

                                    envEvento.infEvento.detEvento = evMultimodal;
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "detEvento", string.Empty, "Linha '4000' deve possuir 3 ou 4 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "5000":

                                // Same flow as 4000, building the disagreement detail with its
                                // inner evPrestDesacordo node.
                                envEvento.infEvento.detEvento = new DetEventoCTeEvPrestDesacordoVO();
                                DetEventoCTeEvPrestDesacordoVO evPrestDesacordo = new DetEventoCTeEvPrestDesacordoVO();
                                if (evPrestDesacordo.evPrestDesacordo == null)
                                {
                                    evPrestDesacordo.evPrestDesacordo = new CTeEvPrestDesacordoVO();
                                }

                                evPrestDesacordo.Line = "5000";
                                evPrestDesacordo.LineNumber = indexLine.ToString();

                                if (fields.Length >= 3)
                                {
                                    this.ProcessGenerateType(evPrestDesacordo, fields, indexLine, removeEmptySpaces);
                                    this.ProcessGenerateType(evPrestDesacordo.evPrestDesacordo, fields, indexLine, removeEmptySpaces);

                                    envEvento.infEvento.detEvento = evPrestDesacordo;
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "detEvento", string.Empty, "Linha '5000' deve possuir 3 ou 4 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "6000":

                                // Same flow as 4000, building the detail with its inner evGTV
                                // node.
                                envEvento.infEvento.detEvento = new DetEventoCTeGTVCCeVO();
                                DetEventoCTeGTVCCeVO evGTV = new DetEventoCTeGTVCCeVO();
                                if (evGTV.evGTV == null)
                                {
                                    evGTV.evGTV = new CTeEventoGTVVO();
                                }

                                evGTV.Line = "6000";
                                evGTV.LineNumber = indexLine.ToString();

                                if (fields.Length >= 3)
                                {
                                    this.ProcessGenerateType(evGTV, fields, indexLine, removeEmptySpaces);
                                    this.ProcessGenerateType(evGTV.evGTV, fields, indexLine, removeEmptySpaces);

                                    envEvento.infEvento.detEvento = evGTV;
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "detEvento", string.Empty, "Linha '6000' deve possuir 3 ou 4 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "7000":

                                // 7000 needs at least ten fields. Entries from later 7100 lines
                                // attach to the most recent 7000 detail.
                                envEvento.infEvento.detEvento = new DetEventoCTeCEVO();
                                DetEventoCTeCEVO evCEVO = new DetEventoCTeCEVO();
                                if (evCEVO.evCECTe == null)
                                {
                                    evCEVO.evCECTe = new CTeEventoCEVO();
                                }

                                evCEVO.Line = "7000";
                                evCEVO.LineNumber = indexLine.ToString();

                                if (fields.Length >= 10)
                                {
                                    this.ProcessGenerateType(evCEVO, fields, indexLine, removeEmptySpaces);
                                    this.ProcessGenerateType(evCEVO.evCECTe, fields, indexLine, removeEmptySpaces);

                                    envEvento.infEvento.detEvento = evCEVO;
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "detEvento", string.Empty, "Linha '7000' deve possuir 10 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "7100":

                                // As with 3100, the as cast yields null when the current detail is
                                // not a DetEventoCTeCEVO, and the resulting exception is recorded
                                // by the catch.
                                if ((envEvento.infEvento.detEvento as DetEventoCTeCEVO).evCECTe.infEntrega == null)
                                {
                                    (envEvento.infEvento.detEvento as DetEventoCTeCEVO).evCECTe.infEntrega = new ArrayList();
                                }

                                // Each 7100 line appends one delivery entry to infEntrega, in file
                                // order.
                                infEntregaCECTe entrega = new infEntregaCECTe();

                                entrega.Line = "7100";
                                entrega.LineNumber = indexLine.ToString();

                                if (fields.Length >= 2)
                                {
                                    this.ProcessGenerateType(entrega, fields, indexLine, removeEmptySpaces);

                                    (envEvento.infEvento.detEvento as DetEventoCTeCEVO).evCECTe.infEntrega.Add(entrega);
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "infEntrega", string.Empty, "Linha '7100' deve possuir 2 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "8000":

                                // 8000 needs at least five fields and otherwise follows the 2000
                                // pattern.
                                envEvento.infEvento.detEvento = new DetEventoCTeCancCEVO();
                                DetEventoCTeCancCEVO evCancCEVO = new DetEventoCTeCancCEVO();
                                if (evCancCEVO.evCancCECTe == null)
                                {
                                    evCancCEVO.evCancCECTe = new CTeEventoCancCEVO();
                                }

                                evCancCEVO.Line = "8000";
                                evCancCEVO.LineNumber = indexLine.ToString();

                                if (fields.Length >= 5)
                                {
                                    this.ProcessGenerateType(evCancCEVO, fields, indexLine, removeEmptySpaces);
                                    this.ProcessGenerateType(evCancCEVO.evCancCECTe, fields, indexLine, removeEmptySpaces);

                                    envEvento.infEvento.detEvento = evCancCEVO;
                                }
                                else
                                {
                                    TransformError error = new TransformError(indexLine, fields[0], "detEvento", string.Empty, "Linha '8000' deve possuir 5 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "50000":

                                // A repeated 50000 line keeps the existing dadosAdic, so email and
                                // directory entries collected so far are kept.
                                if (envEvento.dadosAdic != null)
                                {
                                    break;
                                }

                                envEvento.dadosAdic = new DadosAdicVO();
                                break;
                            case "50100":

                                // 50100 depends on a previous 50000 line. Without it dadosAdic is
                                // null, the Add below throws, and the catch records the error.
                                var b2bEmailFields = new B2BEmailFields();

                                b2bEmailFields.Line = "50100";
                                b2bEmailFields.LineNumber = indexLine.ToString();

                                if (fields.Length >= 3)
                                {
                                    this.ProcessGenerateType(b2bEmailFields, fields, indexLine, removeEmptySpaces);

                                    // Entries are appended in order, and a following 50110 line
                                    // modifies whichever entry is currently last.
                                    envEvento.dadosAdic.b2bEmailList.Add(b2bEmailFields);
                                }
                                else
                                {
                                    var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Linha '50100' deve possuir 3 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "50110":

                                // fields[0] holds the code, so at least two fields means at least
                                // one value, which is the single field the message refers to.
                                if (fields.Length >= 2)
                                {
                                    var fileType = fields[1].ToString();

                                    // A value other than 0, 1 or 2 is reported, and the break
                                    // leaves the switch before any email entry is changed.
                                    if (!fileType.IsEqualsAny("0", "1", "2"))
                                    {
                                        var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, $"Campo 'FileType' inválido. Enviado: {fileType}. Esperado: '0', '1' ou '2'.");
                                        listError.Add(error);

                                        break;
                                    }

                                    // Last() throws when no 50100 line has been added yet, and the
                                    // catch records that as this line's error.
                                    envEvento.dadosAdic.b2bEmailList.Last().FileType = fileType;
                                }
                                else
                                {
                                    var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Linha '50110' deve possuir 1 campo.");
                                    listError.Add(error);
                                }

                                break;
                            case "50150":

                                var b2bDirectory = new B2BDirectory();

                                b2bDirectory.Line = "50150";
                                b2bDirectory.LineNumber = indexLine.ToString();

                                // The directory record needs at least two fields, the code plus
                                // one value.
                                if (fields.Length >= 2)
                                {
                                    this.ProcessGenerateType(b2bDirectory, fields, indexLine, removeEmptySpaces);

                                    envEvento.dadosAdic.b2bDirectory.Add(b2bDirectory);

                                    // The entry is added before the count is checked, so an
                                    // eleventh 50150 line is still stored and also reported. For
                                    // example, the eleventh line makes Count 11, which exceeds 10,
                                    // and each later 50150 line adds one more error.
                                    if (envEvento.dadosAdic.b2bDirectory.Count > 10)
                                    {
                                        var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Linha '50150' excedeu a quantidade máxima permitida. Deve aparecer no máximo 10 vezes.");
                                        listError.Add(error);
                                    }
                                }
                                else
                                {
                                    var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Linha '50150' deve possuir 2 campos.");
                                    listError.Add(error);
                                }

                                break;
                            case "70000":

                                // Like 50000, a repeated 70000 line keeps the existing
                                // campoAdicional. It also needs infEvento from an earlier 1000
                                // line, otherwise the access throws and is recorded.
                                if (envEvento.infEvento.campoAdicional != null)
                                {
                                    break;
                                }

                                envEvento.infEvento.campoAdicional = new CampoAdicionalCTe();
                                break;
                            case "70100":

                                // Exactly two fields are required, the code plus the text; a text
                                // containing the separator would split into more fields and be
                                // rejected.
                                if (fields.Length == 2)
                                {
                                    var text = fields[1].ToString();

                                    // A blank or whitespace-only value is reported, but the
                                    // assignment below still runs, so Motivo holds that value
                                    // alongside the error.
                                    if (string.IsNullOrWhiteSpace(text))
                                    {
                                        var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Campo 'Motivo' inválido.");
                                        listError.Add(error);
                                    }

                                    // Requires a prior 70000 line; without one campoAdicional is
                                    // null and the catch records the exception.
                                    envEvento.infEvento.campoAdicional.Motivo = text;
                                }
                                else
                                {
                                    var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Linha '70100' deve possuir 2 campo.");
                                    listError.Add(error);
                                }

                                break;
                            case "70200":

                                // Same checks as 70100, storing the text in ComprovanteEntrega;
                                // the blank-value error here carries the same 'Motivo' message
                                // text.
                                if (fields.Length == 2)
                                {
                                    var text = fields[1].ToString();

                                    if (string.IsNullOrWhiteSpace(text))
                                    {
                                        var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Campo 'Motivo' inválido.");
                                        listError.Add(error);
                                    }

                                    envEvento.infEvento.campoAdicional.ComprovanteEntrega = text;
                                }
                                else
                                {
                                    var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Linha '70200' deve possuir 2 campo.");
                                    listError.Add(error);
                                }

                                break;
                            case "110000":

                                // The CancTempoLimite object is only a carrier. After
                                // ProcessGenerateType runs on it, just its tempoLimite value is
                                // copied to envEvento, and the object itself is not kept.
                                var tempoLimite = new CancTempoLimite();

                                tempoLimite.Line = "110000";
                                tempoLimite.LineNumber = indexLine.ToString();

                                // At least two fields are required, the code plus the time limit
                                // value.
                                if (fields.Length >= 2)
                                {
                                    this.ProcessGenerateType(tempoLimite, fields, indexLine, removeEmptySpaces);

                                    envEvento.tempoLimite = tempoLimite.tempoLimite;
                                }
                                else
                                {
                                    var error = new TransformError(indexLine, fields[0], string.Empty, string.Empty, "Linha '110000' deve possuir 2 campos.");
                                    listError.Add(error);
                                }

                                break;
                        }

                    }
                    catch (System.Exception ex)
                    {
                        // Any exception raised while handling a line becomes an error that carries
                        // the exception message and no node or field name. Changes already made
                        // for that line stay on envEvento.
                        listError.Add(new TransformError(indexLine, fields[0], string.Empty, string.Empty, ex.Message));
                    }

                    // The increment comes after the try/catch, so a failing line still advances
                    // the counter and later line numbers stay aligned with the input.
                    indexLine++;
                }
            }
        }
    }
}
