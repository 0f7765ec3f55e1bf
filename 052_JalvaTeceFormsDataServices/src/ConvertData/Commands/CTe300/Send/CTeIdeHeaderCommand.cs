/*
 * Turns the first line of the command's record into the opening of the CTe <ide> group. It appends
 * <ide>, splits the line on Separator and writes one tag per fixed field position, in output
 * order, leaving the <ide> element open. Most values go through AddTag with the ConhecimentoIde
 * group. indGlobalizado and xDetRetira go through AddOptionalTag. verProc, and cDV when the engine
 * setting is on, come from Engine rather than from the record. Failures are recorded through
 * Engine.CreateError and are not thrown to the caller.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformUtils;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeIdeHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeIdeHeaderCommand(string data) 
            : base(data)
        { }


        /// <summary>
        /// Positions within the split record, listed in the order they are written. Index 0 is
        /// never read, and position 15 is not read by this command. A record therefore needs 31
        /// positions (0–30) to reach indIEToma.
        /// </summary>
        private static readonly int cUF = 1,
            cCT = 2,
            CFOP = 3,
            natOp = 4,
            mod = 5,
            serie = 6,
            nCT = 7,
            dhEmi = 8,
            tpImp = 9,
            tpEmis = 10,
            cDV = 11,
            tpAmb = 12,
            tpCTe = 13,
            procEmi = 14,
            indGlobalizado = 16,
            cMunEnv = 17,
            xMunEnv = 18,
            UFEnv = 19,
            modal = 20,
            tpServ = 21,
            cMunIni = 22,
            xMunIni = 23,
            UFIni = 24,
            cMunFim = 25,
            xMunFim = 26,
            UFFim = 27,
            retira = 28,
            xDetRetira = 29,
            indIEToma = 30;

        public void Execute(StringBuilder sb)
        {
            // Only the first line of Data is read.
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<ide>");
                string[] field = reader.ReadLine().Split(Separator);

                // Tags are appended one at a time, so a failure keeps whatever was already written
                // in sb. For example, a record split into 20 pieces (0–19) writes everything
                // through UFEnv, then field[modal] at index 20 throws and the
                // IndexOutOfRangeException handler records the error.
                try
                {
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

                    // When Engine.Parans.CalcDigitVerifier is set, Engine.DigitVerifier is used
                    // and the record's position 11 is not evaluated at all.
                    AddTag("cDV", Engine.Parans.CalcDigitVerifier ? Engine.DigitVerifier : field[cDV], sb, ConhecimentoIde, "<ide>");

                    AddTag("tpAmb", field[tpAmb], sb, ConhecimentoIde, "<ide>");

                    AddTag("tpCTe", field[tpCTe], sb, ConhecimentoIde, "<ide>");

                    AddTag("procEmi", field[procEmi], sb, ConhecimentoIde, "<ide>");

                    // verProc has no record position; its value always comes from
                    // Engine.Parans.AutomaticVerProc.
                    AddTag("verProc", Engine.Parans.AutomaticVerProc, sb, ConhecimentoIde, "<ide>");

                    AddOptionalTag("indGlobalizado", field[indGlobalizado], sb);

                    AddTag("cMunEnv", field[cMunEnv], sb, ConhecimentoIde, "<ide>");

                    AddTag("xMunEnv", field[xMunEnv], sb, ConhecimentoIde, "<ide>");

                    AddTag("UFEnv", field[UFEnv], sb, ConhecimentoIde, "<ide>");

                    AddTag("modal", field[modal], sb, ConhecimentoIde, "<ide>");

                    AddTag("tpServ", field[tpServ], sb, ConhecimentoIde, "<ide>");

                    AddTag("cMunIni", field[cMunIni], sb, ConhecimentoIde, "<ide>");

                    AddTag("xMunIni", field[xMunIni], sb, ConhecimentoIde, "<ide>");

                    AddTag("UFIni", field[UFIni], sb, ConhecimentoIde, "<ide>");

                    AddTag("cMunFim", field[cMunFim], sb, ConhecimentoIde, "<ide>");

                    AddTag("xMunFim", field[xMunFim], sb, ConhecimentoIde, "<ide>");

                    AddTag("UFFim", field[UFFim], sb, ConhecimentoIde, "<ide>");

                    AddTag("retira", field[retira], sb, ConhecimentoIde, "<ide>");

                    AddOptionalTag("xDetRetira", field[xDetRetira], sb);

                    AddTag("indIEToma", field[indIEToma], sb, ConhecimentoIde, "<ide>");

                }
                catch (System.IndexOutOfRangeException ioorex)
                {
                    // A short record lands here and is reported as missing fields ("Falta Campos")
                    // against the ide group, with the exception message attached. Execution then
                    // continues without rethrowing.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Falta Campos", ioorex.Message));
                }
                catch (System.Exception ex)
                {
                    // Any other failure is recorded as an unidentified problem for the same group
                    // and is not rethrown either.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Problema não identificado", ex.Message));

                }

            }

        }

    }
}
