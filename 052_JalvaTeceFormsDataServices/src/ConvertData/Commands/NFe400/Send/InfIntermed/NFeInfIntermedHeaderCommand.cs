/*
 * Builds an infIntermed element with required CNPJ and idCadIntTran tags from fields 1 and 2 of
 * the split input line. Errors are reported to Engine instead of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.InfIntermed
{
    class NFeInfIntermedHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int idCadIntTran = 2;

        public NFeInfIntermedHeaderCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                sb.Append("<infIntermed>");
                
                // Both fields are indexed directly, so a line with fewer than three fields fails
                // at the first missing one, and any tag after it is not written.
                AddTag("CNPJ", c[CNPJ], sb, NotaInfIntermed, "<infIntermed>");
                AddTag("idCadIntTran", c[idCadIntTran], sb, NotaInfIntermed, "<infIntermed>");
                
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaPag, "<infIntermed>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaPag, "<infIntermed>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                // Appended in finally, so infIntermed is closed on both the success path and the
                // error path.
                sb.Append("</infIntermed>");
            }
        }
    }
}
