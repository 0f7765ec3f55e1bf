/*
 * Writes the <infInut> element of the inutCTe document from one separated record, taking the Id
 * attribute and ten child values at fixed positions 1 to 11. Each child goes through AddTag, with
 * ConhecimentoInutInf and "<infInut>" as the context for its error reports. Run between
 * CTeInutHeaderCommand and CTeInutFooterCommand, its element sits inside the open <inutCTe> root.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Inut
{
    public class CTeInutInfCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Fixed field positions, listed in the order the child tags are written. A record needs at
        /// least 12 fields (indexes 0 to 11), and index 0 is not read here.
        /// </summary>
        private static readonly int Id = 1;
        private static readonly int tpAmb = 2;
        private static readonly int xServ = 3;
        private static readonly int cUF = 4;
        private static readonly int ano = 5;
        private static readonly int CNPJ = 6;
        private static readonly int mod = 7;
        private static readonly int serie = 8;
        private static readonly int nCTIni = 9;
        private static readonly int nCTFin = 10;
        private static readonly int xJust = 11;

        public CTeInutInfCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] v = Data.Split(Separator);
            try
            {
                // Id goes straight into an attribute without passing through AddTag, so it is
                // written exactly as it appears in the record.
                sb.Append(@"<infInut Id=""").Append(v[Id]).Append(@""">");
                AddTag("tpAmb", v[tpAmb], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("xServ", v[xServ], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("cUF", v[cUF], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("ano", v[ano], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("CNPJ", v[CNPJ], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("mod", v[mod], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("serie", v[serie], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("nCTIni", v[nCTIni], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("nCTFin", v[nCTFin], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
                AddTag("xJust", v[xJust], sb, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>");
            }
            catch (IndexOutOfRangeException e)
            {
                // A short record stops at the first missing index; tags written before it stay in
                // sb, and the error names the infInut group rather than a record field.
                Engine.CreateError(new TransformError(base.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e1)
            {
                Engine.CreateError(new TransformError(base.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInutInf, "<infInut>", "", "Erro não identificado", e1.Message));
            }
            finally
            {
                // Runs after success or either catch, so the element is closed even when only some
                // child tags were written.
                sb.Append("</infInut>");
            }
        }
    }
}
