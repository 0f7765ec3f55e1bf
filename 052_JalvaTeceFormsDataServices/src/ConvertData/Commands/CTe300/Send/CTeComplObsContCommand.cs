/*
 * Turns one complementary-observation record into an ObsCont element. Field 1 becomes the xCampo
 * attribute and field 2 the xTexto child. A null or empty field 2 produces no output at all. A
 * missing field or any other failure is logged through the engine against the
 * ConhecimentoComplObsCont record instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplObsContCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int xCampo = 1;
        static readonly int xTexto = 2;

        public CTeComplObsContCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var dadosarray = Data.Split(Separator);
            try
            {
                // Only the text field decides whether the element is written. Field 1 is not
                // checked, so an empty xCampo still yields an element when field 2 has text.
                if (!string.IsNullOrEmpty(dadosarray[xTexto]))
                {
                    AddAttributes("ObsCont", "xCampo", dadosarray[xCampo], sb, ConhecimentoComplObsCont);
                    AddTag("xTexto", dadosarray[xTexto], sb, ConhecimentoComplObsCont, "<ObsCont>");
                    sb.Append("</ObsCont>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoComplObsCont, "<ObsCont>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoComplObsCont, "<ObsCont>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
