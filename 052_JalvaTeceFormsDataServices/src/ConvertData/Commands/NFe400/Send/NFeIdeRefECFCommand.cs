/*
 * Writes an NFref element wrapping refECF, filled with mod, nECF and nCOO from positions 1 to 3.
 * Both tags are opened before the split and closed in finally, inner tag first. This keeps them
 * nested in order even when a field is missing and the error goes to the engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdeRefECFCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// This mod is position 1 of this line and is unrelated to the mod position used by
        /// NFeIdeHeaderCommand.
        /// </summary>
        private static readonly int mod = 1;
        private static readonly int nECF = 2;
        private static readonly int nCOO = 3;
        public NFeIdeRefECFCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<NFref>");
            sb.Append("<refECF>");
            string[] c = Data.Split(Separator);

            try
            {
                AddTag("mod", c[mod], sb, NotaIdeRefECF, "<refECF>");
                AddTag("nECF", c[nECF], sb, NotaIdeRefECF, "<refECF>");
                AddTag("nCOO", c[nCOO], sb, NotaIdeRefECF, "<refECF>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeRefECF, "<refECF>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeRefECF, "<refECF>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</refECF>");
                sb.Append("</NFref>");
            }
        }
    }
}
