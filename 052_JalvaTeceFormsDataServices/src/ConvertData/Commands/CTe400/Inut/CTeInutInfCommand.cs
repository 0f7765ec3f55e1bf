/*
 * Writes the infInut block of an inutCTe document from one separator-split line. Field 1 becomes
 * the Id attribute, and fields 2 through 11 become child elements in a fixed order. All ten
 * children go through AddTag with the same record code and group. The block is closed in a
 * finally, so partial output is still wrapped when a field is missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Inut
{
    public class CTeInutInfCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are field positions in the split line. Index 0 is never read here, and the output
        /// follows positions one to eleven in order.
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

        public CTeInutInfCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] cdtes = Data.Split(Separator);

            try
            {
                // The Id value is concatenated into the attribute string as it is.
                sb.Append("<infInut Id=\"" + cdtes[Id] + "\">");

                AddTag("tpAmb", cdtes[tpAmb], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("xServ", cdtes[xServ], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("cUF", cdtes[cUF], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("ano", cdtes[ano], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("CNPJ", cdtes[CNPJ], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("mod", cdtes[mod], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("serie", cdtes[serie], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("nCTIni", cdtes[nCTIni], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("nCTFin", cdtes[nCTFin], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
                AddTag("xJust", cdtes[xJust], sb, AbstractTransformToXmlCTe400.ConhecimentoInutInf, "<infInut>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A short line writes every tag up to the first missing field and then stops. With
                // only nine fields (indices 0 to 8), tpAmb through serie are written, the nCTIni
                // lookup throws, and this error is logged.
                Engine.CreateError(new TransformError(NumberLine,
                    AbstractTransformToXmlCTe400.ConhecimentoInutInf,
                    "<infInut>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                    AbstractTransformToXmlCTe400.ConhecimentoInutInf,
                    "<infInut>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</infInut>");
            }
        }
    }
}
