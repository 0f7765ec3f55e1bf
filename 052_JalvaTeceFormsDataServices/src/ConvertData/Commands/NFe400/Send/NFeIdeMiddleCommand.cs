/*
 * Writes the rest of the ide body, with no opening or closing tag, from positions 12 to 26 of the
 * split line; position 20 is not read. Engine parameters can supply tpEmis, tpAmb and procEmi when
 * those fields are empty, and can replace cDV with the engine's computed digit. verProc always
 * comes from the parameters. Tags come out in call order, with cMunFGIBS, tpNFDebito, tpNFCredito
 * and cIndOp placed among the required fields.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdeMiddleCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int tpImp = 12;
        private static readonly int tpEmis = 13;
        private static readonly int cDV = 14;
        private static readonly int tpAmb = 15;
        private static readonly int finNFe = 16;
        private static readonly int indFinal = 17;
        private static readonly int indPres = 18;
        private static readonly int procEmi = 19;
        private static readonly int indIntermed = 21;
        private static readonly int cMunFGIBS = 22;
        private static readonly int tpNFDebito = 23;
        private static readonly int tpNFCredito = 24;
        private static readonly int cIndOp = 26;
        public NFeIdeMiddleCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] c = Data.Split(Separator);

            try
            {
                // This is written first, ahead of tpImp, so it comes out before every other tag
                // from this command.
                AddOptionalTag("cMunFGIBS", c, cMunFGIBS, sb);
                AddTag("tpImp", c[tpImp], sb, NotaIde, "<ide>");
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(c[tpEmis]))
                {
                    AddTag("tpEmis", Engine.Parans.AutomaticTpEmis, sb, NotaIde, "<ide>");
                }
                else
                {
                    AddTag("tpEmis", c[tpEmis], sb, NotaIde, "<ide>");
                }

                // The ternary reads c[cDV] only when CalcDigitVerifier is false. When the flag is
                // true, Engine.DigitVerifier is written instead and the field's content does not
                // matter.
                AddTag("cDV", Engine.Parans.CalcDigitVerifier ? Engine.DigitVerifier : c[cDV], sb, NotaIde, "<ide>");

                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(c[tpAmb]))
                {
                    AddTag("tpAmb", Engine.Parans.AutomaticTpAmb, sb, NotaIde, "<ide>");
                }
                else
                {
                    AddTag("tpAmb", c[tpAmb], sb, NotaIde, "<ide>");
                }


                AddTag("finNFe", c[finNFe], sb, NotaIde, "<ide>");
                AddOptionalTag("tpNFDebito", c, tpNFDebito, sb);
                AddOptionalTag("tpNFCredito", c, tpNFCredito, sb);
                AddTag("indFinal", c[indFinal], sb, NotaIde, "<ide>");

                AddTag("indPres", c[indPres], sb, NotaIde, "<ide>");

                // The c.Length check keeps c[indIntermed] from being read when position 21 does
                // not exist, so such a line skips indIntermed instead of throwing here.
                if (c.Length > 21)
                {
                    AddOptionalTag("indIntermed", c[indIntermed], sb);
                }
                AddOptionalTag("cIndOp", c, cIndOp, sb);


                // This follows the same rule as tpEmis and tpAmb: the configured default replaces
                // only an empty field, and only when InsertAutomaticFields is on.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(c[procEmi]))
                {
                    AddTag("procEmi", Engine.Parans.AutomaticProcEmi, sb, NotaIde, "<ide>");
                }
                else
                {
                    AddTag("procEmi", c[procEmi], sb, NotaIde, "<ide>");
                }

                // No field is read for verProc. It is the last tag written, and
                // NFeIdeContingencyCommand inserts its tags after the last closing verProc tag it
                // finds in sb.
                AddTag("verProc", Engine.Parans.AutomaticVerProc, sb, NotaIde, "<ide>");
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
