/*
 * Opens the ide element and fills it from one line whose fields 1 to 27 map one-to-one, in order,
 * to the ide tags. Fields 1 to 21 go through AddTag with ConhecimentoIde and "<ide>". Fields 22 to
 * 27, the start and end municipality and state, go through AddOptionalTag, but their indexes are
 * still read, so a full line needs at least 28 fields. The element is not closed here: the
 * contingency and infPercurso commands may add children, and the ide footer command closes it.
 * Missing fields are reported through Engine.CreateError with NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeIdeHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Each constant is the position of its tag's value in the split line; index 0 is not read.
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

        public CTeOSInfCTeIdeHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var field = Data.Split(Separator);

            try
            {
                // Written before any field is read, so the open tag is present even if the first
                // AddTag fails.
                sb.Append("<ide>");
                // Tags are appended as they go, so output order follows these calls. A line with
                // indices 0 to 21 writes every tag up to indIEToma, then field[22] throws and none
                // of the optional tags are written.
                AddTag("cUF", field[cUF], sb, ConhecimentoIde, "<ide>");
                AddTag("cCT", field[cCT], sb, ConhecimentoIde, "<ide>");
                AddTag("CFOP", field[CFOP], sb, ConhecimentoIde, "<ide>");
                AddTag("natOp", field[natOp], sb, ConhecimentoIde, "<ide>");
                AddTag("mod", field[mod], sb, ConhecimentoIde, "<ide>");
                AddTag("serie", field[serie], sb, ConhecimentoIde, "<ide>");
                AddTag("nCT", field[nCT], sb, ConhecimentoIde, "<ide>");
                AddTag("dhEmi", field[dhEmi], sb, ConhecimentoIde, "<ide>");
                AddTag("tpImp", field[tpImp], sb, ConhecimentoIde, "<ide>");
                AddTag("tpEmis", field[tpEmis], sb, ConhecimentoIde, "<ide>");
                AddTag("cDV", field[cDV], sb, ConhecimentoIde, "<ide>");
                AddTag("tpAmb", field[tpAmb], sb, ConhecimentoIde, "<ide>");
                AddTag("tpCTe", field[tpCTe], sb, ConhecimentoIde, "<ide>");
                AddTag("procEmi", field[procEmi], sb, ConhecimentoIde, "<ide>");
                AddTag("verProc", field[verProc], sb, ConhecimentoIde, "<ide>");
                AddTag("cMunEnv", field[cMunEnv], sb, ConhecimentoIde, "<ide>");
                AddTag("xMunEnv", field[xMunEnv], sb, ConhecimentoIde, "<ide>");
                AddTag("UFEnv", field[UFEnv], sb, ConhecimentoIde, "<ide>");
                AddTag("modal", field[modal], sb, ConhecimentoIde, "<ide>");
                AddTag("tpServ", field[tpServ], sb, ConhecimentoIde, "<ide>");
                AddTag("indIEToma", field[indIEToma], sb, ConhecimentoIde, "<ide>");
                // Optional only for AddOptionalTag; the array access still throws when the line is
                // shorter than the index.
                AddOptionalTag("cMunIni", field[cMunIni], sb);
                AddOptionalTag("xMunIni", field[xMunIni], sb);
                AddOptionalTag("UFIni", field[UFIni], sb);
                AddOptionalTag("cMunFim", field[cMunFim], sb);
                AddOptionalTag("xMunFim", field[xMunFim], sb);
                AddOptionalTag("UFFim", field[UFFim], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                // Reports the short line; the tags already written and the open "<ide>" stay in
                // sb.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
