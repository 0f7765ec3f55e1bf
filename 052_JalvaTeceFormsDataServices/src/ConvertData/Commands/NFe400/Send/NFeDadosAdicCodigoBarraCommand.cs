/*
 * Builds a <dadosAdicCodigoBarra> element with campo, codigo and tipo children, taken from fields
 * 1, 2 and 3 of Data through AddTag. Errors are reported through Engine.CreateError under
 * DadosAdicCodigoBarra.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.Text;

    public class NFeDadosAdicCodigoBarraCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split Data.
        /// </summary>
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;

        public NFeDadosAdicCodigoBarraCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            var lineData = Data.Split(Separator);

            try
            {
                // The opening tag is inside the try and there is no finally, so the closing tag
                // below is written only when all three fields exist.
                sb.Append("<dadosAdicCodigoBarra>");
                AddTag("campo", lineData[nField], sb, DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                AddTag("codigo", lineData[nValue], sb, DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                // With a three-field line (0–2), the opening tag, campo and codigo are written,
                // then lineData[3] throws and control jumps to the handler, skipping the closing
                // tag.
                AddTag("tipo", lineData[nType], sb, DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                sb.Append("</dadosAdicCodigoBarra>");

            }
            catch (IndexOutOfRangeException ioore)
            {
                // Records the error without appending anything, so tags already written stay in sb
                // as they are.
                Engine.CreateError(new TransformError(NumberLine,
                                                      DadosAdicCodigoBarra,
                                                      "<dadosAdicCodigoBarra>",
                                                      "",
                                                      "Faltou campos necessários",
                                                      ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      DadosAdicCodigoBarra,
                                                      "<dadosAdicCodigoBarra>",
                                                      "",
                                                      "Erro não identificado",
                                                      ex.Message));
            }


        }
    }
}
