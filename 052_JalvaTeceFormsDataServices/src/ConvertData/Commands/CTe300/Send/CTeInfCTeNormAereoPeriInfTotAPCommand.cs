/*
 * Writes a complete <infTotAP> element with the required qTotProd and uniAP values, taken from the
 * first line of Data split on Separator. Unlike the header commands, it closes its own element.
 * Exceptions raised while adding fields are sent to Engine.CreateError with the infTotAP context
 * rather than propagated.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAereoPeriInfTotAPCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        private static readonly int qTotProd = 1;
        private static readonly int uniAP = 2;
        #endregion

        public CTeInfCTeNormAereoPeriInfTotAPCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                sb.Append("<infTotAP>");
                var linha1 = stringReader.ReadLine().Split(Separator);
                try
                {
                   AddTag("qTotProd", linha1[qTotProd], sb, ConhecimentoAereoPeriInfTotAP, "<infTotAP>");
                   AddTag("uniAP", linha1[uniAP], sb, ConhecimentoAereoPeriInfTotAP, "<infTotAP>");
                }
                //Verificação de erro por falta de campos
                catch (IndexOutOfRangeException ie)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoPeriInfTotAP, "<infTotAP>", "", "Falta Campos", ie.Message));
                }
                //Verificação de erro caso não caia em nenhum dos erros anteriores
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoPeriInfTotAP, "<infTotAP>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    // The closing tag sits in finally, so the element is balanced even after a
                    // caught exception. Example: a two-column line writes qTotProd, fails on
                    // uniAP, and still ends with </infTotAP>.
                    sb.Append("</infTotAP>");
                }
            }
        }
    }
}
