/*
 * Writes the infRespTec element from the first line of the data text, split by the separator.
 * CNPJ, xContato, email and fone come from columns 1 to 4. idCSRT and hashCSRT come from columns 5
 * and 6 and are passed as one group to AddOptionalMandatoryTagGroup. The end tag is appended in
 * finally, so the element closes even when a column is missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfRespTecCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfRespTecCommand(String data) : base(data)
        {

        }

        private static readonly int CNPJ = 1;
        private static readonly int xContato = 2;
        private static readonly int email = 3;
        private static readonly int fone = 4;
        private static readonly int idCSRT = 5;
        private static readonly int hashCSRT = 6;

        public void Execute(StringBuilder sb)
        {
            // Only the first line is read through the StringReader; any further lines in Data are
            // ignored.
            using (StringReader rdr = new StringReader(Data))
            {
                sb.Append("<infRespTec>");
                // This read is outside the try. For an empty Data, ReadLine returns null and Split
                // throws NullReferenceException after <infRespTec> has been appended, and that
                // exception is not turned into a TransformError.
                var columns = rdr.ReadLine().Split(Separator);
                try
                {
                    AddTag("CNPJ", columns[CNPJ], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("xContato", columns[xContato], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("email", columns[email], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("fone", columns[fone], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoInfRespTec, "<infRespTec>",
                        new AbstractTransformToXml.Tag("idCSRT", columns, idCSRT, false),
                        new AbstractTransformToXml.Tag("hashCSRT", columns, hashCSRT, false)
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
