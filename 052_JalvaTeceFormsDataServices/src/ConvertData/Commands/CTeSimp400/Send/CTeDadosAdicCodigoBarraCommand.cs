/*
 * Builds a dadosAdicCodigoBarra element with three children, campo, codigo and tipo, taken from
 * fields 1, 2 and 3 of the split record through AddTag. The opening tag is written inside the try,
 * and the closing tag only after all three children, with no finally block.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicCodigoBarraCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field indexes; a complete record needs at least four fields, index 0 being unread.
        /// </summary>
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;

        public CTeDadosAdicCodigoBarraCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dados = Data.Split(Separator);

            try
            {
                sb.Append("<dadosAdicCodigoBarra>");

                AddTag("campo", dados[nField], sb, AbstractTransformToXmlCTeSimp400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                AddTag("codigo", dados[nValue], sb, AbstractTransformToXmlCTeSimp400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");
                // If tipo is missing, campo and codigo are already appended when the catch records
                // the error, and the closing tag is not written.
                AddTag("tipo", dados[nType], sb, AbstractTransformToXmlCTeSimp400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>");

                sb.Append("</dadosAdicCodigoBarra>");
            }
            catch (IndexOutOfRangeException up)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>", "", "Faltou campos necessários", up.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicCodigoBarra, "<dadosAdicCodigoBarra>", "", "Erro não identificado", e.Message));
            }
        }

    }
}
