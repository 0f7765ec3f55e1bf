/*
 * Opens the <aquav> element and writes its required vPrest, vAFRMM and xNavio tags from fields 1
 * to 3 of the first line of Data. The element is left open: the aquav middle command appends
 * further children, and the aquav footer command appends </aquav>. Failures are logged under
 * ConhecimentoAquav with <aquav> as the parent.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int vPrest = 1;
        private static readonly int vAFRMM = 2;
        private static readonly int xNavio = 3;

        public CTeInfCTeNormAquavHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                // There is no finally block here, so no closing tag is written even when an error
                // is caught; the aquav footer command is still needed for the XML to nest
                // correctly.
                sb.Append("<aquav>");
                string[] array = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("vPrest", array[vPrest], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("vAFRMM", array[vAFRMM], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("xNavio", array[xNavio], sb, ConhecimentoAquav, "<aquav>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquav, "<aquav>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquav, "<aquav>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
