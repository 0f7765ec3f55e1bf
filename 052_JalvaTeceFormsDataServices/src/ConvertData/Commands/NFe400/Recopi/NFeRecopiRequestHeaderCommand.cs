/*
 * Turns one delimited line into the start of a Solicitacao element. It splits the line on the
 * inherited Separator, appends the start tag, then emits seven child tags, each read by a fixed
 * field index and passed with the RecopiRequest context and the parent name. Field 0 is never
 * read. Failures are not thrown to the caller; they are reported to the engine as TransformError
 * entries that carry the line number. The element stays open for the commands that follow, until
 * the request footer closes it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi
{
    public class NFeRecopiRequestHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split line. Index 0 is skipped, so a complete line needs at least
        /// 8 fields, indexes 0 to 7.
        /// </summary>
        private static readonly int _idInterno = 1;
        private static readonly int _tipoOperacao = 2;
        private static readonly int _cnpjOrigem = 3;
        private static readonly int _cnpjOrigemUF = 4;
        private static readonly int _cnpjDestino = 5;
        private static readonly int _cnpjDestinoUF = 6;
        private static readonly int _cfop = 7;

        public NFeRecopiRequestHeaderCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            string[] c = this.Data.Split(Separator);
            try
            {
                if (this.Data != null)
                {
                    sb.Append("<Solicitacao>");
                    AddTag("IdInterno", c[_idInterno], sb, RecopiRequest, "Solicitacao");
                    AddTag("TipoOperacao", c[_tipoOperacao], sb, RecopiRequest, "Solicitacao");
                    AddTag("CNPJOrigem", c[_cnpjOrigem], sb, RecopiRequest, "Solicitacao");
                    AddTag("CNPJOrigemUF", c[_cnpjOrigemUF], sb, RecopiRequest, "Solicitacao");
                    AddTag("CNPJDestino", c[_cnpjDestino], sb, RecopiRequest, "Solicitacao");
                    AddTag("CNPJDestinoUF", c[_cnpjDestinoUF], sb, RecopiRequest, "Solicitacao");
                    AddTag("CFOP", c[_cfop], sb, RecopiRequest, "Solicitacao");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                // Reached when the line is too short. For example, a 6-field line makes c[6] throw
                // at CNPJDestinoUF, and the tags appended before that point stay in the builder.
                Engine.CreateError(new TransformError(NumberLine, RecopiRequest, "<Solicitacao>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, RecopiRequest, "<Solicitacao>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
