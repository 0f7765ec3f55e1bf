/*
 * Opens the infNF element and writes its values from the first line of its input, reading indices
 * 1 to 16 in order. nRoma, nPed, nPeso, PIN and dPrev go through the optional overload and the
 * rest go through AddTag. The tags are appended in call order, so the XML follows that order. The
 * element is not closed here; the footer command appends </infNF> after this one.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfDocInfNFHeaderCommand(string data) : base(data) { }

        /// <summary>
        /// Positions in the split line run from 1 to 16, and index 0 is not read. Every position is
        /// indexed directly, including the optional ones, so a complete line needs 17 fields.
        /// </summary>
        private static readonly int nRoma = 1;  // nd1a020	nRoma
        private static readonly int nPed = 2;   // nd1a021	nPed
        private static readonly int mod = 3;    // nd1a022	mod
        private static readonly int serie = 4;  // nd1a023	serie
        private static readonly int nDoc = 5;   // nd1a024	nDoc (N1a005 NFe)
        private static readonly int dEmi = 6;   // TEM nd1a025	dEmi
        private static readonly int vBC = 7;    // nd1a026	vBC
        private static readonly int vICMS = 8;  // nd1a027	vICMS
        private static readonly int vBCST = 9;  // nd1a028	vBCST
        private static readonly int vST = 10;    //nd1a029	vST, nd1a018	vST
        private static readonly int vProd = 11;  // TEM nd1a030	vProd
        private static readonly int vNF = 12;    // TEM nd1a031	vNF
        private static readonly int nCFOP = 13;  // nd1a032	nCFOP
        private static readonly int nPeso = 14;  // nd1a033	nPeso
        private static readonly int PIN = 15;   // nd1a034	PIN
        private static readonly int dPrev = 16;   // nd1a035	dPrev

        /// <summary>
        /// Execute reads only the first line of Data; later lines are ignored.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                // This is written before parsing, so <infNF> is open even when a field read fails.
                // The footer must still run to close it.
                sb.Append("<infNF>");
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    //nd1a020	nRoma
                    this.AddOptionalTag("nRoma", fields[nRoma], sb);
                    //nd1a021	nPed
                    this.AddOptionalTag("nPed", fields[nPed], sb);
                    //nd1a022	mod
                    this.AddTag("mod", fields[mod], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a023	serie
                    this.AddTag("serie", fields[serie], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a024	nDoc (N1a005 NFe)
                    this.AddTag("nDoc", fields[nDoc], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a025	dEmi
                    this.AddTag("dEmi", fields[dEmi], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a026	vBC
                    this.AddTag("vBC", fields[vBC], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a027	vICMS
                    this.AddTag("vICMS", fields[vICMS], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a028	vBCST
                    this.AddTag("vBCST", fields[vBCST], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a029	vST | N1a018	vST
                    this.AddTag("vST", fields[vST], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a030	vProd
                    this.AddTag("vProd", fields[vProd], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a031	vNF
                    this.AddTag("vNF", fields[vNF], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a032	nCFOP
                    this.AddTag("nCFOP", fields[nCFOP], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>");
                    //nd1a033	nPeso
                    this.AddOptionalTag("nPeso", fields[nPeso], sb);
                    //nd1a034	PIN
                    this.AddOptionalTag("PIN", fields[PIN], sb);
                    //nd1a035	dPrev
                    this.AddOptionalTag("dPrev", fields[dPrev], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // Tags are appended as each index is read, so a short line leaves a partial
                    // element. For example, with 10 fields (indices 0 to 9), nRoma through vBCST
                    // are written and fields[10] for vST throws. This "Falta Campos" error is then
                    // recorded, and infNF stays open for its footer.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    // Any other exception, including one thrown inside AddTag or AddOptionalTag,
                    // is recorded under the same section and label with the general message.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
