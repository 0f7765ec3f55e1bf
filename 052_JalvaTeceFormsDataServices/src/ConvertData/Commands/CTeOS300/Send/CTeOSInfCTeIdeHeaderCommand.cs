/*
 * Opens the ide element and fills it from a record split on Separator, mapping fields 1 to 27 in a
 * fixed order to the ide children from cUF to UFFim. Fields 1 to 21 go through AddTag, and fields
 * 22 to 27, the start and end municipality and state, go through AddOptionalTag. The end tag is
 * left to CTeOSInfCTeIdeFooterCommand, so commands that write more ide content, such as the
 * contingency one, must run between the two. Failures are reported through Engine.CreateError with
 * NumberLine rather than thrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeIdeHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Each constant is both the split position and the order in which the child is written.
        /// With UFFim at 27, a complete record has 28 items, and field 0 is not read.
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
        private static readonly int indIEToma = 21;
        private static readonly int cMunIni = 22;
        private static readonly int xMunIni = 23;
        private static readonly int UFIni = 24;
        private static readonly int cMunFim = 25;
        private static readonly int xMunFim = 26;
        private static readonly int UFFim = 27;

        public CTeOSInfCTeIdeHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);

            try
            {
                // This is appended before the first field is read, so a short record still leaves
                // <ide> open for the footer command to close.
                sb.Append("<ide>");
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
                AddTag("cDV", campos[cDV], sb, ConhecimentoIde, "<ide>");
                AddTag("tpAmb", campos[tpAmb], sb, ConhecimentoIde, "<ide>");
                AddTag("tpCTe", campos[tpCTe], sb, ConhecimentoIde, "<ide>");
                AddTag("procEmi", campos[procEmi], sb, ConhecimentoIde, "<ide>");
                AddTag("verProc", campos[verProc], sb, ConhecimentoIde, "<ide>");
                AddTag("cMunEnv", campos[cMunEnv], sb, ConhecimentoIde, "<ide>");
                AddTag("xMunEnv", campos[xMunEnv], sb, ConhecimentoIde, "<ide>");
                AddTag("UFEnv", campos[UFEnv], sb, ConhecimentoIde, "<ide>");
                AddTag("modal", campos[modal], sb, ConhecimentoIde, "<ide>");
                AddTag("tpServ", campos[tpServ], sb, ConhecimentoIde, "<ide>");
                AddTag("indIEToma", campos[indIEToma], sb, ConhecimentoIde, "<ide>");
                // The six trailing fields are optional in the output but are still indexed here. A
                // record that stops after indIEToma fails at campos[22] instead of leaving them
                // out.
                AddOptionalTag("cMunIni", campos[cMunIni], sb);
                AddOptionalTag("xMunIni", campos[xMunIni], sb);
                AddOptionalTag("UFIni", campos[UFIni], sb);
                AddOptionalTag("cMunFim", campos[cMunFim], sb);
                AddOptionalTag("xMunFim", campos[xMunFim], sb);
                AddOptionalTag("UFFim", campos[UFFim], sb);
            }
            catch (IndexOutOfRangeException err)
            {
                // For a record split into 15 items, campos[15] throws at verProc. cUF through
                // procEmi are already in sb and stay there, and one missing-fields error is raised
                // for this line.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Falta Campos",
                    err.Message));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<ide>", "",
                    "Problema não identificado", err.Message));
            }
        }
    }
}
