/*
 * Writes a codigobarra2 element with three child tags, campo, codigo and tipo, taken from fields
 * 1, 2 and 3 of the split Data. The wrapper tags are appended inside the try block, with no
 * finally. Errors are recorded under BoletoCodigoBarra2 through Engine.CreateError instead of
 * being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoCodigoBarra2Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are field positions in the split record; index 0 is not read.
        /// </summary>
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;

        public NFeBoletoCodigoBarra2Command(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] SN = Data.Split(Separator);
            try
            {
                // The opening tag is appended before any field is indexed, and the closing tag is
                // appended only after all three AddTag calls have returned.
                sb.Append("<codigobarra2>");
                AddTag("campo", SN[nField], sb, BoletoCodigoBarra2, "<codigobarra2>");
                AddTag("codigo", SN[nValue], sb, BoletoCodigoBarra2, "<codigobarra2>");
                // Field 3 is the highest index read, so the record needs at least four fields.
                AddTag("tipo", SN[nType], sb, BoletoCodigoBarra2, "<codigobarra2>");
                sb.Append("</codigobarra2>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoCodigoBarra2, "<codigobarra2>", string.Empty, "Faltou campos necessários", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoCodigoBarra2, "<codigobarra2>", string.Empty, "Erro não identificado", exception.Message));
            }
        }
    }
}
