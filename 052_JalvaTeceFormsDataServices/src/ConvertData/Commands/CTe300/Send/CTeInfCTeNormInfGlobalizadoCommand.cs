/*
 * Writes a complete <infGlobalizado> element whose single required child, xObs, comes from the
 * first line of Data split on Separator. Because both catch blocks log through Engine.CreateError
 * and do not rethrow, the closing tag after them is reached whenever the try fails. The result is
 * always a balanced element, even if it is empty.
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
    public class CTeInfCTeNormInfGlobalizadoCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        private static readonly int xObs = 1;
        #endregion

        public CTeInfCTeNormInfGlobalizadoCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                sb.Append("<infGlobalizado>");
                var linha1 = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("xObs", linha1[xObs], sb, ConhecimentoInfGlobalizado, "<infGlobalizado>");
                }
                //Verificação de erro por falta de campos
                catch (IndexOutOfRangeException ie)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfGlobalizado, "<infGlobalizado>", "", "Falta Campos", ie.Message));
                }
                //Verificação de erro caso não caia em nenhum dos erros anteriores
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfGlobalizado, "<infGlobalizado>", "", "Problema não identificado", e.Message));
                }
                // Placed after the catches rather than in finally. It is still reached on any
                // exception raised inside the try, because both handlers swallow it.
                sb.Append("</infGlobalizado>");
            }
        }
    }
}
