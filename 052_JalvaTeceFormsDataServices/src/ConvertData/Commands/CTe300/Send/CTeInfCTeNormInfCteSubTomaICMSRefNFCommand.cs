/*
 * Writes one complete refNF element from the first line of its input. The value at index 1 is
 * written as CNPJ or CPF depending on its length, and mod, serie, subserie, nro, valor and dEmi
 * follow in that order. A finally block closes the element, and read failures become
 * TransformError records under ConhecimentoInfCteSubTomaICMSRefNF.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCteSubTomaICMSRefNFCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCteSubTomaICMSRefNFCommand(string data) : base(data) { }

        /// <summary>
        /// One position holds either identifier; Execute picks the tag name from the value's
        /// length.
        /// </summary>
        private static readonly int CNPJ_CPF = 1;   // nd1a014	CNPJ ou nd1a015	CPF
        private static readonly int mod = 2;        // nd1a016	mod
        private static readonly int serie = 3;      // nd1a017	serie
        private static readonly int subserie = 4;   // Campo OPCIONAL (nd1a018)
        private static readonly int nro = 5;        // nd1a019	nro
        private static readonly int valor = 6;      // nd1a020	valor
        private static readonly int dEmi = 7;       // nd1a021	dEmi

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                sb.Append("<refNF>");
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {

                    // nd1a014	CNPJ ou nd1a015	CPF
                    if (fields[CNPJ_CPF].Length > 11 || fields[CNPJ_CPF].Length == 0)
                    {
                        // This branch is taken when the value is longer than 11 characters or
                        // empty. A 14-character value gives CNPJ, and an empty value also lands
                        // here and goes through AddTagEmpty instead of AddTag.
                        this.AddTagEmpty("CNPJ", fields[CNPJ_CPF], sb);
                    }
                    else
                    {
                        // Lengths from 1 to 11 are written as CPF, so an 11-character value gives
                        // CPF.
                        this.AddTag("CPF", fields[CNPJ_CPF], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF, "<refNF>");
                    }
                    this.AddTag("mod", fields[mod], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF, "<refNF>");
                    this.AddTag("serie", fields[serie], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF, "<refNF>");
                    // subserie is optional only in its value. fields[4] is indexed directly, so
                    // the line still needs at least five fields or this throws.
                    this.AddOptionalTag("subserie", fields[subserie], sb);
                    this.AddTag("nro", fields[nro], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF, "<refNF>");
                    this.AddTag("valor", fields[valor], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF, "<refNF>");
                    this.AddTag("dEmi", fields[dEmi], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF, "<refNF>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // With seven fields (indices 0 to 6), everything through valor is written and
                    // fields[7] throws here. dEmi is then missing, but finally still closes refNF.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF, "<refNF>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF, "<refNF>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</refNF>");
                }
            }
        }
    }
}
