/*
 * Opens <multimodal> and writes its two required tags, COTM from field 1 and indNegociavel from
 * field 2 of the whole Data string. Errors go to Engine.CreateError under the
 * ConhecimentoMultimodal section. The element is left open for the multimodal footer command to
 * close.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormMultimodalHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int COTM = 1;
        private static readonly int indNegociavel = 2;

        public CTeInfCTeNormMultimodalHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<multimodal>");
            string[] array = this.Data.Split(Separator);
            try
            {
                // If array[2] is missing, COTM has already been appended when the exception is
                // caught, so the output keeps a partial element; nothing is rolled back.
                AddTag("COTM", array[COTM], sb, ConhecimentoMultimodal, "<multimodal>");
                AddTag("indNegociavel", array[indNegociavel], sb, ConhecimentoMultimodal, "<multimodal>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoMultimodal, "<multimodal>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoMultimodal, "<multimodal>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
