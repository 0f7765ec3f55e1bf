/*
 * Opens the ide element and writes its leading fields from positions 1 to 11, plus dPrevEntrega
 * from position 25, in the element order of the calls. The element is left open for the following
 * ide commands and for NFeIdeFooterCommand. When the engine parameters enable automatic fields, a
 * configured value replaces an empty mod field.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdeHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int cUF = 1;
        private static readonly int cNF = 2;
        private static readonly int natOp = 3;
        private static readonly int mod = 4;
        private static readonly int serie = 5;
        private static readonly int nNF = 6;
        private static readonly int dhEmi = 7;
        private static readonly int dhSaiEnt = 8;
        private static readonly int tpNF = 9;
        private static readonly int idDest = 10;
        private static readonly int cMunFG = 11;

        /// <summary>
        /// This position lies far past the other fields, so it is only attempted on longer lines.
        /// </summary>
        private static readonly int dPrevEntrega = 25;

        public NFeIdeHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<ide>");
            string[] c = Data.Split(Separator);

            try
            {
                AddTag("cUF", c[cUF], sb, NotaIde, "<ide>");
                AddTag("cNF", c[cNF], sb, NotaIde, "<ide>");
                AddTag("natOp", c[natOp], sb, NotaIde, "<ide>");

                // The default is used only when the flag is on and the field is empty. A non-empty
                // field always wins, and with the flag off an empty field is passed unchanged.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(c[mod]))
                {
                    AddTag("mod", Engine.Parans.AutomaticMod, sb, NotaIde, "<ide>");
                }
                else
                {
                    AddTag("mod", c[mod], sb, NotaIde, "<ide>");
                }

                AddTag("serie", c[serie], sb, NotaIde, "<ide>");
                AddTag("nNF", c[nNF], sb, NotaIde, "<ide>");
                AddTag("dhEmi", c[dhEmi], sb, NotaIde, "<ide>");
                // This uses the overload that takes a value, so c[dhSaiEnt] is indexed here and
                // throws on a line with fewer than 9 fields.
                AddOptionalTag("dhSaiEnt", c[dhSaiEnt], sb);
                
                // Lines with 24 or fewer fields skip dPrevEntrega entirely; when written, it sits
                // between dhSaiEnt and tpNF.
                if (c.Length > 24)
                {
                    AddOptionalTag("dPrevEntrega", c, dPrevEntrega, sb);

                }

                AddTag("tpNF", c[tpNF], sb, NotaIde, "<ide>");
                AddTag("idDest", c[idDest], sb, NotaIde, "<ide>");
                AddTag("cMunFG", c[cMunFG], sb, NotaIde, "<ide>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIde, "<ide>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIde, "<ide>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
