/*
 * Writes a complete infNF element from the first line of Data, split on Separator. Fields 1 and 2
 * give serie and nDoc through AddTag, and field 3 gives unidRat through AddOptionalTag. Missing
 * fields or other failures are recorded through Engine.CreateError against
 * ConhecimentoAquavDetContInfDocInfNF. The end tag is appended in finally, so the element is
 * closed in every case.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAquavDetContInfDocInfNFCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is never read.
        /// </summary>
        private static readonly int serie = 1;
        private static readonly int nDoc = 2;
        private static readonly int unidRat = 3;

        public CTeInfCTeNormAquavDetContInfDocInfNFCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<infNF>");

                string[] lineSplit = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("serie", lineSplit[serie], sb, ConhecimentoAquavDetContInfDocInfNF, "<infNF>");
                    AddTag("nDoc", lineSplit[nDoc], sb, ConhecimentoAquavDetContInfDocInfNF, "<infNF>");
                    // With a three-field line, serie and nDoc are written and index 3 throws. The
                    // element is still closed by the finally block, with unidRat left out.
                    AddOptionalTag("unidRat", lineSplit[unidRat], sb);
                }
                catch (IndexOutOfRangeException error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetContInfDocInfNF, "<infNF>", "", "Falta Campos", error.Message));
                }
                catch (Exception error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetContInfDocInfNF, "<infNF>", "", "Problema não identificado", error.Message));
                }
                finally
                {
                    // Runs after success or after either catch, keeping infNF balanced in sb.
                    sb.Append("</infNF>");
                }
            }
        }
    }
}
