/*
 * Opens the <vPrest> element and writes vTPrest and vRec from positions 1 and 2 of the first line
 * of its record. The element is left open on every path; CTeVPrestFooterCommand appends
 * "</vPrest>", and <Comp> elements from CTeVPrestCompCommand fall inside it when run in between.
 * Missing fields or other failures are reported through Engine.CreateError with the
 * ConhecimentoVPrest constant.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /// <summary>
    //     Informações do Valor da Prestação de Serviços de Transporte
    /// </summary>
    public class CTeVPrestHeaderCommand: AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int vTPrest = 1;
        private static readonly int vRec = 2;

        public CTeVPrestHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                // Appended before the split and the try, so the footer's closing tag always has an
                // opening tag to match.
                sb.Append("<vPrest>");
                // Only the first line of Data is split; later lines are ignored.
                string[] fields = sr.ReadLine().Split(new char[] { Separator });
                try
                {
                    AddTag("vTPrest", fields[vTPrest], sb, AbstractTransformToXmlCTe300.ConhecimentoVPrest, "<vPrest>");
                    // Unlike CTeVPrestCompCommand, there is no finally here, so the element stays
                    // open after both success and error.
                    AddTag("vRec", fields[vRec], sb, AbstractTransformToXmlCTe300.ConhecimentoVPrest, "<vPrest>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe300.ConhecimentoVPrest, "<vPrest>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe300.ConhecimentoVPrest, "<vPrest>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
