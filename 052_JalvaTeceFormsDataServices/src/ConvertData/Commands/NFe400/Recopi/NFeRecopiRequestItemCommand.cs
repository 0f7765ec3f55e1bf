/*
 * Writes one ItemPapel element from a delimited line, taking CodigoPapel from field 1 and
 * Quantidade from field 2, both with the RecopiRequestItem context. The start tag is appended
 * before the try and the end tag in finally. The element is therefore closed even when a missing
 * field or another error is reported to the engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi
{
    public class NFeRecopiRequestItemCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int _codigoPapel = 1;
        private static readonly int _quantidade = 2;

        public NFeRecopiRequestItemCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            string[] c = this.Data.Split(Separator);

            sb.Append("<ItemPapel>");
            try
            {
                if (this.Data != null)
                {
                    AddTag("CodigoPapel", c[_codigoPapel], sb, RecopiRequestItem, "ItemPapel");
                    AddTag("Quantidade", c[_quantidade], sb, RecopiRequestItem, "ItemPapel");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                // A 2-field line has no index 2, so the element holds only CodigoPapel when
                // finally closes it.
                Engine.CreateError(new TransformError(NumberLine, RecopiRequestItem, "<ItemPapel>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, RecopiRequestItem, "<ItemPapel>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</ItemPapel>");
            }
        }
    }
}
