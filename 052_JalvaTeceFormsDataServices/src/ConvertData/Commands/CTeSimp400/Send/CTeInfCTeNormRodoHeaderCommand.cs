/*
 * Opens the <rodo> element and writes its RNTRC child from field 1 of the first line of Data. The
 * element is left open for later commands until CTeInfCTeNormRodoFooterCommand appends </rodo>. A
 * line with fewer than two fields records "Falta Campos" under ConhecimentoRodo; by then <rodo>
 * has already been appended and stays in the output.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormRodoHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int RNTRC = 1;

        public CTeInfCTeNormRodoHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<rodo>");
                // Only the first line is split; any further lines in Data are ignored. Splitting
                // happens outside the try, so a failure here is not turned into a TransformError.
                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("RNTRC", lineHeader[RNTRC], sb, ConhecimentoRodo, "<rodo>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodo, "<rodo>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodo, "<rodo>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
