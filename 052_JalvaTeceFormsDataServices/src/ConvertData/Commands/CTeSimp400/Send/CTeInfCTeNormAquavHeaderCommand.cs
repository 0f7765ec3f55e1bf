/*
 * Opens the <aquav> element and fills its first three children, vPrest, vAFRMM and xNavio, from
 * fields 1 to 3 of the first line of Data. The element is left open:
 * CTeInfCTeNormAquavMiddleCommand adds more children and CTeInfCTeNormAquavFooterCommand writes
 * </aquav>, so the three commands have to run in that order. Missing fields are reported through
 * Engine.CreateError under ConhecimentoAquav.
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
    public class CTeInfCTeNormAquavHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int vPrest = 1;
        private static readonly int vAFRMM = 2;
        private static readonly int xNavio = 3;

        public CTeInfCTeNormAquavHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<aquav>");
                // Reading and splitting happen before the try. An exception here, such as ReadLine
                // returning null for empty Data, reaches the caller rather than becoming a
                // TransformError.
                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    // The AddTag calls run in sequence. If a later index is out of range, <aquav>
                    // and any tags already appended stay in sb when the error is recorded.
                    AddTag("vPrest", lineHeader[vPrest], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("vAFRMM", lineHeader[vAFRMM], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("xNavio", lineHeader[xNavio], sb, ConhecimentoAquav, "<aquav>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquav, "<aquav>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquav, "<aquav>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
