/*
 * Turns a line-based text layout of a CTe event into the CTeEventVO object graph, one record per
 * input line, with the first field of each line as its record code. A single method walks the
 * lines in order and changes the caller's envEvento and listError in place. Header records build
 * the envelope and infEvento, detail records replace infEvento.detEvento with a typed event
 * object, and child records attach to whatever the most recent detail record built. Field mapping
 * and the Separator come from the AbstractTransformToXmlEvent base, so this code only checks
 * element counts, links objects together and records TransformError entries. Child records find
 * their parent through that current state, so parents must come first; a child with no suitable
 * parent becomes an exception message in the error list and does not stop the run.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Event
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using XmlData.DocumentObjects.Events.CTe;
    using ConvertData.TransformEngines;
    using Extensions;
    using TransformEngines.TxtToXml;
    using XmlData.DocumentObjects.Events;

    /// <summary>
    /// Declares no fields of its own, so everything ConvertTxtToEventVO produces ends up in the
    /// objects passed to it.
    /// </summary>
    public class ConvertCTeEvent : AbstractTransformToXmlEvent
    {
        /// <summary>
        /// Fills envEvento from lines and appends every problem to listError; it neither throws nor
        /// returns a status, so callers must inspect listError to know whether envEvento is usable.
        /// removeEmptySpaces is passed unchanged to every ProcessGenerateType call. Record codes
        /// that match no case are skipped without adding an error.
        /// </summary>
        public void ConvertTxtToEventVO(string[] lines, CTeEventVO envEvento, List<TransformError> listError, bool removeEmptySpaces)
        {
            // One-based position written into LineNumber and into every TransformError; it is
            // advanced once at the bottom of the loop.
            var index = 1;

            foreach (var tamp in lines)
            {
                // Element 0 is the record code and the rest are its values, so every Length check
                // below counts the code as well: a code followed by two values gives Length 3.
                var line = tamp.Split(Separator);
                // The continue also bypasses the increment at the end of the loop, so a line
                // skipped here does not advance index.
                if (line.Length == 0)
                    continue;

                // Any exception thrown inside a case, such as a member access on a parent that no
                // earlier record created, is turned into an error for this line by the catch
                // below, and the loop moves on to the next line.
                try
                {
                    switch (line[0])
                    {
                        case "0000":
                            // Line and LineNumber are set before the element-count check, so they
                            // are stamped even when the header is rejected.
                            envEvento.Line = "0000";
                            envEvento.LineNumber = index.ToString();

                            if (line.Length == 3)
                            {
                                // Fills the envelope from the split fields; this call and every
                                // later ProcessGenerateType call receive the full array, record
                                // code included.
                                ProcessGenerateType(envEvento, line, index, removeEmptySpaces);
                                // The version is a fixed value, not read from input, and is only
                                // set when the header has exactly three elements.
                                envEvento.versao = "4.00";
                            }
                            else
                            {
                                // Each error carries the position, the record code, the target
                                // element name and a message; the fourth argument is left empty in
                                // every error this method creates.
                                var err = new TransformError(index, line[0], "eventoCTe", string.Empty, "Linha '0000' deve possuir 3 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "1000":
                            // Creates infEvento only on the first 1000 line; a later 1000 line
                            // reuses the same object instead of replacing it.
                            if (envEvento.infEvento == null)
                            {
                                envEvento.infEvento = new CTeInfEventoVO();
                            }

                            envEvento.infEvento.Line = "1000";
                            envEvento.infEvento.LineNumber = index.ToString();

                            // Exactly nine elements are required, so both more and fewer are
                            // rejected, unlike most detail records below, which only set a
                            // minimum.
                            if (line.Length == 9)
                            {
                                ProcessGenerateType(envEvento.infEvento, line, index, removeEmptySpaces);
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "infEvento", string.Empty, "Linha '1000' deve possuir 9 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "2000":
                            // detEvento is first reset to an empty cancellation object, and the
                            // filled evento2000 only replaces it after a valid count. A rejected
                            // 2000 line therefore still leaves an empty object of this type in
                            // place of any earlier detail record. This also dereferences
                            // infEvento, so a 2000 line before any 1000 line throws and is
                            // reported through the catch.
                            envEvento.infEvento.detEvento = new DetEventoCTeCancelamentoVO();

                            var evento2000 = new DetEventoCTeCancelamentoVO();

                            // Ensures the nested evCancCTe exists before ProcessGenerateType is
                            // asked to fill it.
                            if (evento2000.evCancCTe == null)
                            {
                                evento2000.evCancCTe = new CTeEventoCancelamentoVO();
                            }

                            evento2000.Line = "2000";
                            evento2000.LineNumber = index.ToString();

                            if (line.Length == 5)
                            {
                                // The same split fields are applied to the wrapper and then to its
                                // nested object; each call maps the array onto the object it is
                                // given.
                                ProcessGenerateType(evento2000, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento2000.evCancCTe, line, index, removeEmptySpaces);
                                // Only here does the filled object replace the empty placeholder
                                // set at the top of the case.
                                envEvento.infEvento.detEvento = evento2000;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '2000' deve possuir 5 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "3000":
                            // Same placeholder-then-replace pattern as the 2000 case; later 3100
                            // lines depend on detEvento holding this type.
                            envEvento.infEvento.detEvento = new DetEventoCTeCCeVO();

                            var evento3000 = new DetEventoCTeCCeVO();

                            if (evento3000.evCCeCTe == null)
                            {
                                evento3000.evCCeCTe = new CTeEventoCCeVO();
                            }

                            evento3000.Line = "3000";
                            evento3000.LineNumber = index.ToString();

                            // Exactly three elements, the record code plus two values.
                            if (line.Length == 3)
                            {
                                ProcessGenerateType(evento3000, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento3000.evCCeCTe, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento3000;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '3000' deve possuir 3 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "3100":
                            // The as cast yields null when detEvento is not a DetEventoCTeCCeVO,
                            // for example when no 3000 line came first or a 2000 line came after
                            // it; the member access then throws and the catch records the line.
                            // The list is created lazily, and the check means consecutive 3100
                            // lines add to the same list.
                            if ((envEvento.infEvento.detEvento as DetEventoCTeCCeVO).evCCeCTe.infCorrecao == null)
                            {
                                (envEvento.infEvento.detEvento as DetEventoCTeCCeVO).evCCeCTe.infCorrecao = new ArrayList();
                            }

                            // Each valid 3100 line adds its own entry: three 3100 lines after one
                            // 3000 leave three items in infCorrecao.
                            var infCorrecao = new infCorrecaoCCeCTe();

                            infCorrecao.Line = "3100";
                            infCorrecao.LineNumber = index.ToString();

                            // Four or more elements pass; this check does not reject extra
                            // trailing fields.
                            if (line.Length >= 4)
                            {
                                ProcessGenerateType(infCorrecao, line, index, removeEmptySpaces);
                                (envEvento.infEvento.detEvento as DetEventoCTeCCeVO).evCCeCTe.infCorrecao.Add(infCorrecao);
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "infCorrecao", string.Empty, "Linha '3100' deve possuir 4 ou 5 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "4000":
                            // Same placeholder-then-replace pattern, here with a minimum of three
                            // elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeRegMultimodalVO();

                            var evento4000 = new DetEventoCTeRegMultimodalVO();

                            if (evento4000.evRegMultimodal == null)
                            {
                                evento4000.evRegMultimodal = new CTeEvRegMultimodalVO();
                            }

                            evento4000.Line = "4000";
                            evento4000.LineNumber = index.ToString();

                            if (line.Length >= 3)
                            {
                                ProcessGenerateType(evento4000, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento4000.evRegMultimodal, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento4000;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '4000' deve possuir 3 ou 4 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "5000":
                            // Same pattern for the evPrestDesacordo event, also with a minimum of
                            // three elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvPrestDesacordoVO();

                            var evento5000 = new DetEventoCTeEvPrestDesacordoVO();

                            if (evento5000.evPrestDesacordo == null)
                            {
                                evento5000.evPrestDesacordo = new CTeEvPrestDesacordoVO();
                            }

                            evento5000.Line = "5000";
                            evento5000.LineNumber = index.ToString();

                            if (line.Length >= 3)
                            {
                                ProcessGenerateType(evento5000, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento5000.evPrestDesacordo, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento5000;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '5000' deve possuir 3 ou 4 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "5500":
                            // Same pattern; this case requires at least four elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvCancPrestDesacordoVO();

                            var evento5500 = new DetEventoCTeEvCancPrestDesacordoVO();

                            if (evento5500.evCancPrestDesacordo == null)
                            {
                                evento5500.evCancPrestDesacordo = new CTeEvCancPrestDesacordoVO();
                            }

                            evento5500.Line = "5500";
                            evento5500.LineNumber = index.ToString();

                            // At least four elements, so a line with only the code and two values
                            // is rejected.
                            if (line.Length >= 4)
                            {
                                ProcessGenerateType(evento5500, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento5500.evCancPrestDesacordo, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento5500;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '5500' deve possuir 3 campos.");
                                listError.Add(err);

                            }

                            break;
                        case "6000":
                            // Same placeholder-then-replace pattern for the evGTV event, minimum
                            // three elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeGTVCCeVO();

                            var evento6000 = new DetEventoCTeGTVCCeVO();

                            if (evento6000.evGTV == null)
                            {
                                evento6000.evGTV = new CTeEventoGTVVO();
                            }

                            evento6000.Line = "6000";
                            evento6000.LineNumber = index.ToString();

                            if (line.Length >= 3)
                            {
                                ProcessGenerateType(evento6000, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento6000.evGTV, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento6000;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '6000' deve possuir 3 ou 4 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "7000":
                            // 7000 builds the object that later 7100 lines attach to; a rejected
                            // 7000 line still leaves an empty DetEventoCTeCEVO here.
                            envEvento.infEvento.detEvento = new DetEventoCTeCEVO();

                            var evento7000 = new DetEventoCTeCEVO();

                            if (evento7000.evCECTe == null)
                            {
                                evento7000.evCECTe = new CTeEventoCEVO();
                            }

                            evento7000.Line = "7000";
                            evento7000.LineNumber = index.ToString();

                            // At least ten elements, the record code plus nine values.
                            if (line.Length >= 10)
                            {
                                ProcessGenerateType(evento7000, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento7000.evCECTe, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento7000;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '7000' deve possuir 10 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "7100":
                            // Same lazy-list and cast pattern as 3100, but tied to a preceding
                            // 7000 record. Any other current detEvento type makes this access
                            // throw, and the catch records it.
                            if ((envEvento.infEvento.detEvento as DetEventoCTeCEVO).evCECTe.infEntrega == null)
                            {
                                (envEvento.infEvento.detEvento as DetEventoCTeCEVO).evCECTe.infEntrega = new ArrayList();
                            }

                            var infEntrega = new infEntregaCECTe();

                            infEntrega.Line = "7100";
                            infEntrega.LineNumber = index.ToString();

                            // The code plus one value is enough; each valid line appends one
                            // delivery entry in input order.
                            if (line.Length >= 2)
                            {
                                ProcessGenerateType(infEntrega, line, index, removeEmptySpaces);
                                (envEvento.infEvento.detEvento as DetEventoCTeCEVO).evCECTe.infEntrega.Add(infEntrega);
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "infEntrega", string.Empty, "Linha '7100' deve possuir 1 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "8000":
                            // Same placeholder-then-replace pattern, requiring at least five
                            // elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeCancCEVO();

                            var evento8000 = new DetEventoCTeCancCEVO();

                            if (evento8000.evCancCECTe == null)
                            {
                                evento8000.evCancCECTe = new CTeEventoCancCEVO();
                            }

                            evento8000.Line = "8000";
                            evento8000.LineNumber = index.ToString();

                            if (line.Length >= 5)
                            {
                                ProcessGenerateType(evento8000, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento8000.evCancCECTe, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento8000;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '8000' deve possuir 5 campos.");
                                listError.Add(err);

                            }

                            break;
                        case "9000":
                            // 9000 is the parent for later 9100 lines and needs at least twelve
                            // elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvIECTeVO();

                            var evento9000 = new DetEventoCTeEvIECTeVO();

                            if (evento9000.evIECTe == null)
                            {
                                evento9000.evIECTe = new CTeEvIECTeVO();
                            }

                            evento9000.Line = "9000";
                            evento9000.LineNumber = index.ToString();

                            if (line.Length >= 12)
                            {
                                ProcessGenerateType(evento9000, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento9000.evIECTe, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento9000;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '9000' deve possuir 11 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "9100":
                            // Same lazy-list and cast pattern, tied to a preceding 9000 record, so
                            // 9100 entries attach only while detEvento is a DetEventoCTeEvIECTeVO.
                            if ((envEvento.infEvento.detEvento as DetEventoCTeEvIECTeVO).evIECTe.infEntrega == null)
                            {
                                (envEvento.infEvento.detEvento as DetEventoCTeEvIECTeVO).evIECTe.infEntrega = new ArrayList();
                            }

                            var infEntregaIEC = new infEntregaIECTe();

                            infEntregaIEC.Line = "9100";
                            infEntregaIEC.LineNumber = index.ToString();

                            // The code plus one value is enough; repeated lines accumulate in
                            // infEntrega.
                            if (line.Length >= 2)
                            {
                                ProcessGenerateType(infEntregaIEC, line, index, removeEmptySpaces);
                                (envEvento.infEvento.detEvento as DetEventoCTeEvIECTeVO).evIECTe.infEntrega.Add(infEntregaIEC);
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "infEntrega", string.Empty, "Linha '9100' deve possuir 1 campos");
                                listError.Add(err);

                            }

                            break;
                        case "9500":
                            // Same placeholder-then-replace pattern, at least five elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvCancIECTeVO();

                            var evento9500 = new DetEventoCTeEvCancIECTeVO();

                            if (evento9500.evCancIECTe == null)
                            {
                                evento9500.evCancIECTe = new CTeEvCancIECTeVO();
                            }

                            evento9500.Line = "9500";
                            evento9500.LineNumber = index.ToString();

                            if (line.Length >= 5)
                            {
                                ProcessGenerateType(evento9500, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento9500.evCancIECTe, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento9500;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '9500' deve possuir 4 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "9600":
                            // 9600 is the parent for a following 9610 line and needs at least four
                            // elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvVincPgtoVO();

                            var evento9600 = new DetEventoCTeEvVincPgtoVO();

                            if (evento9600.evVincPgto == null)
                            {
                                evento9600.evVincPgto = new CTeEvVincPgtoVO();
                            }

                            evento9600.Line = "9600";
                            evento9600.LineNumber = index.ToString();

                            if (line.Length >= 4)
                            {
                                ProcessGenerateType(evento9600, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento9600.evVincPgto, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento9600;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '9600' deve possuir 3 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "9610":
                            // Unlike the list-based children, pgto holds a single object. The
                            // default created here is replaced by the parsed one on a valid line,
                            // so with several 9610 lines only the last valid one is kept, and an
                            // invalid 9610 line leaves the default or the earlier entry.
                            if ((envEvento.infEvento.detEvento as DetEventoCTeEvVincPgtoVO).evVincPgto.pgto == null)
                            {
                                (envEvento.infEvento.detEvento as DetEventoCTeEvVincPgtoVO).evVincPgto.pgto = new DetEventoPgto();
                            }

                            var pgto = new DetEventoPgto();
                            pgto.Line = "9610";
                            pgto.LineNumber = index.ToString();

                            // At least six elements are needed before the payment object is filled
                            // and stored.
                            if (line.Length >= 6)
                            {
                                ProcessGenerateType(pgto, line, index, removeEmptySpaces);
                                (envEvento.infEvento.detEvento as DetEventoCTeEvVincPgtoVO).evVincPgto.pgto = pgto;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "pgto", string.Empty, "Linha '9610' deve possuir 5 campos");
                                listError.Add(err);
                            }

                            break;
                        case "9700":
                            // Same placeholder-then-replace pattern, at least five elements.
                            envEvento.infEvento.detEvento = new DetEventoCTeEvCancVincPgtoVO();

                            var evento9700 = new DetEventoCTeEvCancVincPgtoVO();

                            if (evento9700.evCancVincPgto == null)
                            {
                                evento9700.evCancVincPgto = new CTeEvCancVincPgtoVO();
                            }

                            evento9700.Line = "9700";
                            evento9700.LineNumber = index.ToString();

                            if (line.Length >= 5)
                            {
                                ProcessGenerateType(evento9700, line, index, removeEmptySpaces);
                                ProcessGenerateType(evento9700.evCancVincPgto, line, index, removeEmptySpaces);
                                envEvento.infEvento.detEvento = evento9700;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], "detEvento", string.Empty, "Linha '9700' deve possuir 4 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "50000":
                            // Creates the additional-data container only once, so a repeated 50000
                            // line keeps the lists built by earlier 50100 and 50150 lines. 50100,
                            // 50110 and 50150 all dereference dadosAdic, so if no 50000 line came
                            // before them they throw and the catch records it.
                            if (envEvento.dadosAdic != null)
                                break;

                            envEvento.dadosAdic = new DadosAdicVO();

                            break;
                        case "50100":
                            var b2bField = new B2BEmailFields();

                            b2bField.Line = "50100";
                            b2bField.LineNumber = index.ToString();

                            // The code plus two values is the minimum; the element is filled in
                            // full before it joins the list.
                            if (line.Length >= 3)
                            {
                                ProcessGenerateType(b2bField, line, index, removeEmptySpaces);
                                // Entries are appended in input order, and 50110 depends on that
                                // order to reach this entry through Last().
                                envEvento.dadosAdic.b2bEmailList.Add(b2bField);
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Linha '50100' deve possuir 3 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "50110":
                            // Applies to the most recent 50100 entry; with no earlier 50100 line
                            // the list is empty, Last() throws and the catch records the failure.
                            if (line.Length >= 2)
                            {
                                var fileType = line[1].ToString();
                                // Only the values 0, 1 or 2 are accepted. On a mismatch the break
                                // leaves the switch at once, so the email entry keeps whatever
                                // FileType it already had.
                                if (!fileType.IsEqualsAny("0", "1", "2"))
                                {
                                    var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Campo 'FileType' inválido. Enviado: {fileType}. Esperado: '0', '1' ou '2'.");
                                    listError.Add(err);
                                    break;
                                }

                                envEvento.dadosAdic.b2bEmailList.Last().FileType = fileType;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Linha '50110' deve possuir 1 campo.");
                                listError.Add(err);
                            }

                            break;
                        case "50150":
                            var b2bDir = new B2BDirectory();

                            b2bDir.Line = "50150";
                            b2bDir.LineNumber = index.ToString();

                            if (line.Length >= 2)
                            {
                                ProcessGenerateType(b2bDir, line, index, removeEmptySpaces);
                                // The entry is added before the limit is checked, so an over-limit
                                // directory stays in the list: the 11th 50150 line gives Count 11,
                                // adds an error and keeps its entry, and every later one does the
                                // same.
                                envEvento.dadosAdic.b2bDirectory.Add(b2bDir);

                                if (envEvento.dadosAdic.b2bDirectory.Count > 10)
                                {
                                    var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Linha '50150' excedeu a quantidade máxima permitida. Deve aparecer no máximo 10 vezes.");
                                    listError.Add(err);
                                }

                            }
                            else
                            {
                                var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Linha '50150' deve possuir 2 campos.");
                                listError.Add(err);
                            }

                            break;
                        case "70000":
                            // Requires infEvento to exist; it is created once, so repeated 70000
                            // lines keep values already set by 70100 and 70200.
                            if (envEvento.infEvento.campoAdicional != null)
                                break;

                            envEvento.infEvento.campoAdicional = new CampoAdicionalCTe();

                            break;
                        case "70100":
                            // Exactly two elements, the code and the reason text; more or fewer
                            // are rejected.
                            if (line.Length == 2)
                            {
                                var motivo = line[1].ToString();
                                // An empty or whitespace-only value adds an error but does not
                                // stop the assignment below.
                                if (string.IsNullOrWhiteSpace(motivo))
                                {
                                    var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Campo 'Motivo' inválido.");
                                    listError.Add(err);
                                }

                                // Stored even when the whitespace check above has just added an
                                // error; this needs campoAdicional, so without an earlier 70000
                                // line it throws and is caught.
                                envEvento.infEvento.campoAdicional.Motivo = motivo;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Linha '70100' deve possuir 2 campo.");
                                listError.Add(err);
                            }

                            break;
                        case "70200":
                            // Exactly two elements, the code and the delivery proof value.
                            if (line.Length == 2)
                            {
                                var compEntrega = line[1].ToString();
                                if (string.IsNullOrWhiteSpace(compEntrega))
                                {
                                    var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Campo 'Motivo' inválido.");
                                    listError.Add(err);
                                }

                                // Stored even when flagged as blank, and like 70100 this depends
                                // on a preceding 70000 line.
                                envEvento.infEvento.campoAdicional.ComprovanteEntrega = compEntrega;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Linha '70200' deve possuir 2 campo.");
                                listError.Add(err);
                            }

                            break;
                        case "110000":
                            // Parses into a temporary CancTempoLimite and copies only its
                            // tempoLimite onto the envelope; the temporary object is not kept.
                            var canc = new CancTempoLimite();

                            canc.Line = "110000";
                            canc.LineNumber = index.ToString();
                            // The code plus one value is the minimum for the time-limit record.
                            if (line.Length >= 2)
                            {
                                ProcessGenerateType(canc, line, index, removeEmptySpaces);
                                envEvento.tempoLimite = canc.tempoLimite;
                            }
                            else
                            {
                                var err = new TransformError(index, line[0], string.Empty, string.Empty, $"Linha '110000' deve possuir 2 campos.");
                                listError.Add(err);
                            }

                            break;
                    }

                }
                catch (Exception ex)
                {
                    // Records the failing line's code and position with the exception message;
                    // execution continues to the increment below, so numbering stays in step with
                    // the input.
                    listError.Add(new TransformError(index, line[0], string.Empty, string.Empty, ex.Message));
                }

                // Reached by every line that got past the empty-split guard, whether it matched a
                // case, failed validation or threw.
                index = index + 1;
            }
        }
    }
}
