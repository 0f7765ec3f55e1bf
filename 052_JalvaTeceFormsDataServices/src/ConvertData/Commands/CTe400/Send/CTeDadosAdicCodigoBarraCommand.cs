using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    /// <summary>
    /// Wraps three AddTag calls in a dadosAdicCodigoBarra element: campo from field 1, codigo from
    /// field 2 and tipo from field 3. The opening tag is written before any field is read, and the
    /// finally block closes it. The element therefore stays balanced even when the record is short.
    /// </summary>
    public class CTeDadosAdicCodigoBarraCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;

        public CTeDadosAdicCodigoBarraCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var _tagsData = Data.Split(Separator);

            try
            {
                sb.Append("<dadosAdicCodigoBarra>");

                AddTag("campo", _tagsData[nField], sb, AbstractTransformToXmlCTe400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                AddTag("codigo", _tagsData[nValue], sb, AbstractTransformToXmlCTe400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                // Example: a record with fields 0 to 2 writes campo and codigo, then throws here.
                // The error is logged, and the finally still appends the closing tag.
                AddTag("tipo", _tagsData[nType], sb, AbstractTransformToXmlCTe400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
            }
            catch (IndexOutOfRangeException iEx)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>", "", "Faltou campos necessários", iEx.Message));
            }
            catch (Exception ex)
            {
                // Failures other than a short record, for example from AddTag, are logged with a
                // generic message.
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                // Always runs, so the element opened above is closed on every path through the try
                // block.
                sb.Append("</dadosAdicCodigoBarra>");
            }
        }
    }
}
