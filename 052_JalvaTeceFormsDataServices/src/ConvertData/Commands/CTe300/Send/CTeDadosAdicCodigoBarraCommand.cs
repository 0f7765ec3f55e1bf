/*
 * Builds a dadosAdicCodigoBarra element whose campo, codigo and tipo children come from fields 1,
 * 2 and 3, in that order. The element is written all or nothing. The buffer length before writing
 * is kept, so a failure in either handler cuts the output back to it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicCodigoBarraCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int nField = 1;
        static readonly int nValue = 2;
        static readonly int nType = 3;

        public CTeDadosAdicCodigoBarraCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var dadosarray = Data.Split(Separator);
            // Example: sb holds 120 characters and the record has only fields 0 to 2. The call
            // writes the opening tag, campo and codigo, then fails on field 3, and setting Length
            // back to 120 drops all of it.
            int start = sb.Length;
            try
            {
                // The opening tag is appended before the fields are read. If a field is missing,
                // the error is logged and the partial element is removed.
                sb.Append("<dadosAdicCodigoBarra>");
                AddTag("campo", dadosarray[nField], sb, DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                AddTag("codigo", dadosarray[nValue], sb, DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                AddTag("tipo", dadosarray[nType], sb, DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                sb.Append("</dadosAdicCodigoBarra>");

            }
            catch (IndexOutOfRangeException ex)
            {
                sb.Length = start;
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                sb.Length = start;
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
