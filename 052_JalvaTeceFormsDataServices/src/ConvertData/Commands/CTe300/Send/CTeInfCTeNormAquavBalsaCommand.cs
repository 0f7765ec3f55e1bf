/*
 * Writes a complete <balsa> element holding the xBalsa value. The value is taken from the whole of
 * Data split on Separator, not just its first line. Errors are logged with the balsa context, and
 * the closing tag is appended afterwards.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavBalsaCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        private static readonly int xBalsa = 1;
        #endregion

        public CTeInfCTeNormAquavBalsaCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<balsa>");
            // Data is split directly without a StringReader, so any line breaks in it remain
            // inside the split parts.
            var linha1 = Data.Split(Separator);
            try
            {
               AddTag("xBalsa", linha1[xBalsa], sb, ConhecimentoAquavBalsa, "<balsa>");
            }
            //Verificação de erro por falta de campos
            catch (IndexOutOfRangeException ie)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavBalsa, "<balsa>", "", "Falta Campos", ie.Message));
            }
            //Verificação de erro caso não caia em nenhum dos erros anteriores
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavBalsa, "<balsa>", "", "Problema não identificado", e.Message));
            }
            sb.Append("</balsa>");
        }
    }
}
