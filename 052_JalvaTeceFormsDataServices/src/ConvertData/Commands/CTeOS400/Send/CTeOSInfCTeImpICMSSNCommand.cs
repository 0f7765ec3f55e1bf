/*
 * Produces an <ICMSSN> element with two tags, CST and indSN, taken from positions 1 and 2 of the
 * split record. Any exception is reported through the engine instead of propagating, and the
 * finally block closes the element.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpICMSSNCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMSSNCommand(String data) : base(data) { }

        private static readonly int CST = 1;

        private static readonly int indSN = 2;

        public void Execute(StringBuilder sb)
        {
            // The record needs at least three fields. With two, CST is written, then strList[2]
            // throws and the error is recorded as missing fields.
            String[] strList = Data.Split(Separator);

            try
            {
                sb.Append("<ICMSSN>");
                AddTag("CST", strList[CST], sb, ConhecimentoImpICMSSN, "<ICMSSN>");
                AddTag("indSN", strList[indSN], sb, ConhecimentoImpICMSSN, "<ICMSSN>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSSN>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSSN>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Keeps the element closed after a failure, so whatever is appended after this
                // command still nests correctly.
                sb.Append("</ICMSSN>");
            }
        }
    }
}
