/*
 * Opens <detCont> and writes its required nCont child from the first line of Data, split on
 * Separator. The element is left open for nested content and closed by the detCont footer command.
 * Indexing and other failures become TransformError entries, and the opening tag is kept either
 * way.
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
    public class CTeInfCTeNormAquavDetContHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        private static readonly int nCont = 1;
        #endregion
        public CTeInfCTeNormAquavDetContHeaderCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                sb.Append("<detCont>");
                var linha1 = stringReader.ReadLine().Split(Separator);
                try
                {
                   // Here the tag passed as context, both to AddTag and to the errors below, is
                   // "<nCont>" rather than the element being opened.
                   AddTag("nCont", linha1[nCont], sb, ConhecimentoAquavDetCont, "<nCont>");
                }
                //Verificação de erro por falta de campos
                catch (IndexOutOfRangeException ie)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetCont, "<nCont>", "", "Falta Campos", ie.Message));
                }
                //Verificação de erro caso não caia em nenhum dos erros anteriores
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetCont, "<nCont>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
