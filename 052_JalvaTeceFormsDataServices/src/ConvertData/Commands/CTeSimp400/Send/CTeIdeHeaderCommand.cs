/*
 * Opens the ide group and writes its tags in a fixed order from fields 1 to 24 of the first line
 * of the record, ending with an optional xDetRetira. Two values can come from the engine instead
 * of the record: cDV may be replaced by the engine's DigitVerifier, and verProc is always taken
 * from the engine's parameters. The group stays open so other commands can add ide tags, and
 * CTeIdeFooterCommand closes it. Errors are reported to the engine instead of thrown, keeping
 * whatever was already appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdeHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Indices follow the order of the tags written below; field 0 is not read.
        /// </summary>
        private static readonly int cUF = 1;
        private static readonly int cCT = 2;
        private static readonly int CFOP = 3;
        private static readonly int natOp = 4;
        private static readonly int mod = 5;
        private static readonly int serie = 6;
        private static readonly int nCT = 7;
        private static readonly int dhEmi = 8;
        private static readonly int tpImp = 9;
        private static readonly int tpEmis = 10;
        private static readonly int cDV = 11;
        private static readonly int tpAmb = 12;
        private static readonly int tpCTe = 13;
        private static readonly int procEmi = 14;
        private static readonly int verProc = 15;
        private static readonly int cMunEnv = 16;
        private static readonly int xMunEnv = 17;
        private static readonly int UFEnv = 18;
        private static readonly int modal = 19;
        private static readonly int tpServ = 20;
        private static readonly int UFIni = 21;
        private static readonly int UFFim = 22;
        private static readonly int retira = 23;
        private static readonly int xDetRetira = 24;
      

        public CTeIdeHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                // Appended before the line is read and outside try, so ide is opened even if
                // parsing fails and CTeIdeFooterCommand still has a group to close.
                sb.Append("<ide>");
                // Only the first line is split. Reading every index up to 24 needs at least 25
                // fields. For example, a 20-field record (indices 0 to 19) writes cUF through
                // modal and then fails at tpServ.
                string[] campos = reader.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddTag("cUF", campos[cUF], sb, ConhecimentoIde, "<ide>");
                    AddTag("cCT", campos[cCT], sb, ConhecimentoIde, "<ide>");
                    AddTag("CFOP", campos[CFOP], sb, ConhecimentoIde, "<ide>");
                    AddTag("natOp", campos[natOp], sb, ConhecimentoIde, "<ide>");
                    AddTag("mod", campos[mod], sb, ConhecimentoIde, "<ide>");
                    AddTag("serie", campos[serie], sb, ConhecimentoIde, "<ide>");
                    AddTag("nCT", campos[nCT], sb, ConhecimentoIde, "<ide>");
                    AddTag("dhEmi", campos[dhEmi], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpImp", campos[tpImp], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpEmis", campos[tpEmis], sb, ConhecimentoIde, "<ide>");
                    // When Parans.CalcDigitVerifier is set, the engine's DigitVerifier is written
                    // and campos[cDV] is never evaluated, because the conditional operator
                    // evaluates only the chosen branch. Otherwise field 11 is written as given.
                    AddTag("cDV", this.Engine.Parans.CalcDigitVerifier ? this.Engine.DigitVerifier : campos[cDV], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpAmb", campos[tpAmb], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpCTe", campos[tpCTe], sb, ConhecimentoIde, "<ide>");
                    AddTag("procEmi", campos[procEmi], sb, ConhecimentoIde, "<ide>");
                    // verProc comes from Parans.AutomaticVerProc, so field 15 of the record does
                    // not reach the XML whatever it holds.
                    AddTag("verProc", this.Engine.Parans.AutomaticVerProc, sb, ConhecimentoIde, "<ide>");
                    AddTag("cMunEnv", campos[cMunEnv], sb, ConhecimentoIde, "<ide>");
                    AddTag("xMunEnv", campos[xMunEnv], sb, ConhecimentoIde, "<ide>");
                    AddTag("UFEnv", campos[UFEnv], sb, ConhecimentoIde, "<ide>");
                    AddTag("modal", campos[modal], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpServ", campos[tpServ], sb, ConhecimentoIde, "<ide>");
                    AddTag("UFIni", campos[UFIni], sb, ConhecimentoIde, "<ide>");
                    AddTag("UFFim", campos[UFFim], sb, ConhecimentoIde, "<ide>");
                    AddTag("retira", campos[retira], sb, ConhecimentoIde, "<ide>");
                    // xDetRetira is indexed before the call. A record ending at retira, with 24
                    // fields, therefore throws here and is reported as missing fields after every
                    // required tag has already been appended.
                    AddOptionalTag("xDetRetira", campos[xDetRetira], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // Content already appended to sb stays there; the error only records the
                    // failure and does not remove the partial ide tags.
                    this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIde, "<ide>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIde, "<ide>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
