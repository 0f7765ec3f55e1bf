/*
 * Builds the complete <infRespTec> element from the first line of Data. CNPJ, xContato, email and
 * fone are required tags written through AddTag, and idCSRT with hashCSRT are handed together to
 * AddOptionalMandatoryTagGroup as a single group. Every failure is logged with
 * ConhecimentoInfRespTec and "<infRespTec>". The closing tag is appended in finally, so the
 * element is closed on every path through the try.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfRespTecCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions 1 to 6 of the split line; position 0 is not read.
        /// </summary>
        private static readonly int CNPJ = 1;
        private static readonly int xContato = 2;
        private static readonly int email = 3;
        private static readonly int fone = 4;
        private static readonly int idCSRT = 5;
        private static readonly int hashCSRT = 6;

        public CTeInfRespTecCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<infRespTec>");

                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("CNPJ", lineHeader[CNPJ], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("xContato", lineHeader[xContato], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("email", lineHeader[email], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("fone", lineHeader[fone], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    // The last two fields are passed as the array plus an index inside
                    // AbstractTransformToXml.Tag, not as lineHeader[i], so this method does not
                    // index them. How a short line or empty values are handled is left to Tag and
                    // AddOptionalMandatoryTagGroup.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoInfRespTec, "<infRespTec>",
                        new AbstractTransformToXml.Tag("idCSRT", lineHeader, idCSRT, false),
                        new AbstractTransformToXml.Tag("hashCSRT", lineHeader, hashCSRT, false)
                    );
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfRespTec, "<infRespTec>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfRespTec, "<infRespTec>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</infRespTec>");
                }
            }
        }
    }
}
