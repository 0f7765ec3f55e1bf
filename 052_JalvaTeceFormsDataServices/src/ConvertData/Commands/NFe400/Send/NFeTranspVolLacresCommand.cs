/*
 * Writes one lacres element holding a required nLacre tag from field 1 of the input line, so each
 * input line yields its own lacres wrapper.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTranspVolLacresCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int nLacre = 1;

        public NFeTranspVolLacresCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<lacres>");
            var c = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // A missing field 1 throws and is reported to Engine, but the finally block still
                // closes lacres, which leaves an empty element in that case.
                AddTag("nLacre", c[nLacre], sb, NotaTranspVolLacres, "<lacres>");


            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspVolLacres, "<lacres>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspVolLacres, "<lacres>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</lacres>");
            }
        }
    }
}
