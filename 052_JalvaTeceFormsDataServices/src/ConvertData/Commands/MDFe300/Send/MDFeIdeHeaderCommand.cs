/*
 * Opens the ide element and writes its identification children from the first data line, in the
 * fixed order they are appended. Most values come from indices 1 to 16. The check digit can come
 * from the engine instead of the line, and verProc always comes from the engine's parameters. The
 * element is left open, and MDFeIdeFooterCommand writes the later optional children and the
 * closing tag. Failures are recorded under ManifestoIde, and the children already appended stay in
 * the output.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeIdeHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 14 is not listed and is never read. Index 2 (tbAmb) feeds the tpAmb element below.
        /// </summary>
        static readonly int cUF = 1;
        static readonly int tbAmb = 2;
        static readonly int tpEmit = 3;
        static readonly int tpTransp = 4;
        static readonly int mod = 5;
        static readonly int serie = 6;
        static readonly int nMDF = 7;
        static readonly int cMDF = 8;
        static readonly int cDV = 9;
        static readonly int modal = 10;
        static readonly int dhEmi = 11;
        static readonly int tpEmis = 12;
        static readonly int procEmi = 13;
        static readonly int UFIni = 15;
        static readonly int UFFim = 16;

        public MDFeIdeHeaderCommand(string data) 
            : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                // Written before the fields are read and never closed here, so the closing tag
                // depends on MDFeIdeFooterCommand running later.
                sb.Append("<ide>");
                // An empty Data gives a null line, and the exception from Split is thrown outside
                // the try, so it propagates to the caller.
                string[] fields = sr.ReadLine().Split(Separator);
                try
                {
                    #region<ide>

                    AddTag("cUF", fields[cUF], sb, ManifestoIde, "<ide>");
                    AddTag("tpAmb", fields[tbAmb], sb, ManifestoIde, "<ide>");
                    AddTag("tpEmit", fields[tpEmit], sb, ManifestoIde, "<ide>");
                    AddOptionalTag("tpTransp", fields[tpTransp], sb);
                    AddTag("mod", fields[mod], sb, ManifestoIde, "<ide>");
                    AddTag("serie", fields[serie], sb, ManifestoIde, "<ide>");
                    AddTag("nMDF", fields[nMDF], sb, ManifestoIde, "<ide>");
                    AddTag("cMDF", fields[cMDF], sb, ManifestoIde, "<ide>");
                    // When Engine.Parans.CalcDigitVerifier is set, Engine.DigitVerifier replaces
                    // field 9, so a value present on the line at that index is ignored.
                    AddTag("cDV", ((Engine.Parans.CalcDigitVerifier) ? (Engine.DigitVerifier) : (fields[cDV])), sb, ManifestoIde, "<ide>");
                    AddTag("modal", fields[modal], sb, ManifestoIde, "<ide>");
                    AddTag("dhEmi", fields[dhEmi], sb, ManifestoIde, "<ide>");
                    AddTag("tpEmis", fields[tpEmis], sb, ManifestoIde, "<ide>");
                    AddTag("procEmi", fields[procEmi], sb, ManifestoIde, "<ide>");
                    // This value is taken from configuration, not from the line, so no index is
                    // reserved for it between procEmi (13) and UFIni (15).
                    AddTag("verProc",Engine.Parans.AutomaticVerProc,sb,ManifestoIde,"<ide>");
                    AddTag("UFIni", fields[UFIni], sb, ManifestoIde, "<ide>");
                    // A line needs at least 17 fields. With 16 fields everything up to UFIni is
                    // written and then this read throws.
                    AddTag("UFFim", fields[UFFim], sb, ManifestoIde, "<ide>");

                    #endregion
                }
                catch (IndexOutOfRangeException exIndex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoIde, "<ide>", "", "Falta Campos", exIndex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoIde, "<ide>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
