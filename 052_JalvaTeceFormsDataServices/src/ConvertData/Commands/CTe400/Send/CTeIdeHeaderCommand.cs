/*
 * Opens the ide group and fills it from the first line of one separated record. The fields are
 * written in a fixed order, and each position in the line is held by one static index. Most values
 * go through AddTag with the ide group for error reporting, while indGlobalizado and xDetRetira go
 * through AddOptionalTag. The values for cDV and verProc may come from engine settings instead of
 * the line. The closing tag is appended by CTeIdeFooterCommand, not here.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line. Index 0 is never read, and no field maps to index
        /// 15, so that slot is skipped.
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
        private static readonly int indGlobalizado = 16;
        private static readonly int cMunEnv = 17;
        private static readonly int xMunEnv = 18;
        private static readonly int UFEnv = 19;
        private static readonly int modal = 20;
        private static readonly int tpServ = 21;
        private static readonly int cMunIni = 22;
        private static readonly int xMunIni = 23;
        private static readonly int UFIni = 24;
        private static readonly int cMunFim = 25;
        private static readonly int xMunFim = 26;
        private static readonly int UFFim = 27;
        private static readonly int retira = 28;
        private static readonly int xDetRetira = 29;
        private static readonly int indIEToma = 30;
        
        public CTeIdeHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                // The opening tag goes out before the line is read or checked, so it is present
                // even when the record fails.
                sb.Append("<ide>");

                var lineTag = sr.ReadLine();

                // The highest index read is 30, so the line needs at least 31 fields. With only 20
                // fields, the tags through UFEnv are written, and the read of modal at index 20
                // raises, leaving the rest missing.
                var v = lineTag.Split(Separator);

                try
                {
                    AddTag("cUF", v[cUF], sb, ConhecimentoIde, "<ide>");
                    AddTag("cCT", v[cCT], sb, ConhecimentoIde, "<ide>");
                    AddTag("CFOP", v[CFOP], sb, ConhecimentoIde, "<ide>");
                    AddTag("natOp", v[natOp], sb, ConhecimentoIde, "<ide>");
                    AddTag("mod", v[mod], sb, ConhecimentoIde, "<ide>");
                    AddTag("serie", v[serie], sb, ConhecimentoIde, "<ide>");
                    AddTag("nCT", v[nCT], sb, ConhecimentoIde, "<ide>");
                    AddTag("dhEmi", v[dhEmi], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpImp", v[tpImp], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpEmis", v[tpEmis], sb, ConhecimentoIde, "<ide>");
                    // When Engine.Parans.CalcDigitVerifier is true, Engine.DigitVerifier is
                    // written and v[11] is not evaluated; otherwise field 11 is used as given.
                    AddTag("cDV", Engine.Parans.CalcDigitVerifier == true ? Engine.DigitVerifier : v[cDV], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpAmb", v[tpAmb], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpCTe", v[tpCTe], sb, ConhecimentoIde, "<ide>");
                    AddTag("procEmi", v[procEmi], sb, ConhecimentoIde, "<ide>");
                    // verProc never comes from the line; it is taken from
                    // Engine.Parans.AutomaticVerProc.
                    AddTag("verProc", Engine.Parans.AutomaticVerProc, sb, ConhecimentoIde, "<ide>");
                    // This goes through AddOptionalTag with no group arguments, unlike the fields
                    // passed to AddTag; the same holds for xDetRetira below.
                    AddOptionalTag("indGlobalizado", v[indGlobalizado], sb);
                    AddTag("cMunEnv", v[cMunEnv], sb, ConhecimentoIde, "<ide>");
                    AddTag("xMunEnv", v[xMunEnv], sb, ConhecimentoIde, "<ide>");
                    AddTag("UFEnv", v[UFEnv], sb, ConhecimentoIde, "<ide>");
                    AddTag("modal", v[modal], sb, ConhecimentoIde, "<ide>");
                    AddTag("tpServ", v[tpServ], sb, ConhecimentoIde, "<ide>");
                    AddTag("cMunIni", v[cMunIni], sb, ConhecimentoIde, "<ide>");
                    AddTag("xMunIni", v[xMunIni], sb, ConhecimentoIde, "<ide>");
                    AddTag("UFIni", v[UFIni], sb, ConhecimentoIde, "<ide>");
                    AddTag("cMunFim", v[cMunFim], sb, ConhecimentoIde, "<ide>");
                    AddTag("xMunFim", v[xMunFim], sb, ConhecimentoIde, "<ide>");
                    AddTag("UFFim", v[UFFim], sb, ConhecimentoIde, "<ide>");
                    AddTag("retira", v[retira], sb, ConhecimentoIde, "<ide>");
                    AddOptionalTag("xDetRetira", v[xDetRetira], sb);
                    AddTag("indIEToma", v[indIEToma], sb, ConhecimentoIde, "<ide>");
                }
                catch (IndexOutOfRangeException err)
                {
                    // A short line lands here. Tags already appended remain, and the caller sees
                    // no exception.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Falta Campos", err.Message));
                }
                catch (Exception erro)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Problema não identificado", erro.Message));
                }
            }
        }
    }
}
