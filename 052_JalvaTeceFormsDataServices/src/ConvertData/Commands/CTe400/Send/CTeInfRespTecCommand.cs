/*
 * Builds an infRespTec element from one separated data line. CNPJ, xContato, email and fone
 * (fields 1 to 4) are written in that order through AddTag with the ConhecimentoInfRespTec group.
 * idCSRT and hashCSRT (fields 5 and 6) are not indexed here. They are passed as a pair of Tag
 * objects to AddOptionalMandatoryTagGroup with the same group and label. Errors go to
 * Engine.CreateError, and the finally block closes the element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfRespTecCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfRespTecCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// A line that reaches hashCSRT has seven fields, indices 0 to 6; index 0 is not read.
        /// </summary>
        private static readonly int CNPJ = 1;
        private static readonly int xContato = 2;
        private static readonly int email = 3;
        private static readonly int fone = 4;
        private static readonly int idCSRT = 5;
        private static readonly int hashCSRT = 6;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<infRespTec>");
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("CNPJ", fields[CNPJ], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoInfRespTec,
                        "<infRespTec>");
                    AddTag("xContato", fields[xContato], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoInfRespTec,
                        "<infRespTec>");
                    AddTag("email", fields[email], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoInfRespTec,
                        "<infRespTec>");
                    AddTag("fone", fields[fone], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoInfRespTec,
                        "<infRespTec>");

                    // Each Tag receives the whole fields array and an index instead of a value, so
                    // no field is read at this line. Fields 5 and 6 are read inside Tag or the
                    // group method.
                    AddOptionalMandatoryTagGroup(sb,
                        AbstractTransformToXmlCTe400.ConhecimentoInfRespTec,
                        "<infRespTec>", new Tag[]
                        {
                            new Tag("idCSRT", fields, idCSRT, false),
                            new Tag("hashCSRT", fields, hashCSRT, false)
                        });
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a line of three fields writes CNPJ and xContato, then fields[3]
                    // throws. email, fone and the idCSRT/hashCSRT pair are skipped, and "Falta
                    // Campos" is recorded.
                    Engine.CreateError(
                        new TransformError(this.NumberLine,
                            AbstractTransformToXmlCTe400.ConhecimentoInfRespTec,
                            "<infRespTec>", "",
                            "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoInfRespTec,
                        "<infRespTec>", "",
                        "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This closes infRespTec after either catch as well, matching the opening tag
                    // appended before the split.
                    sb.Append("</infRespTec>");
                }
            }
        }
    }
}
