/*
 * Opens the <peri> element and writes the required nONU and qTotEmb children from the first line
 * of Data, split on Separator. The element stays open for nested elements and is closed by the
 * peri footer command. An index past the end of the split line is logged as missing fields, and
 * any other exception is logged as unidentified. Neither is rethrown.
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
    public class CTeInfCTeNormAereoPeriHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        private static readonly int nONU = 1;
        private static readonly int qTotEmb = 2;
        #endregion
        public CTeInfCTeNormAereoPeriHeaderCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                sb.Append("<peri>");
                // Only the first line is used. The opening tag is already in the builder before
                // this split, so a short line still leaves <peri> open.
                var linha1 = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("nONU", linha1[nONU], sb, ConhecimentoAereoPeri, "<peri>");
                    AddTag("qTotEmb", linha1[qTotEmb], sb, ConhecimentoAereoPeri, "<peri>");
               }
                //Verificação de erro por falta de campos
                catch (IndexOutOfRangeException ie)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoPeri, "<peri>", "", "Falta Campos", ie.Message));
                }
                //Verificação de erro caso não caia em nenhum dos erros anteriores
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoPeri, "<peri>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
