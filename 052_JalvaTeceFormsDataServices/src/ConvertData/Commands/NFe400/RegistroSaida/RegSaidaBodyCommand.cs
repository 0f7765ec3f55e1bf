/*
 * Opens a regSaida element from a delimited line and writes its first four children. Field 1
 * supplies the versao attribute, and field 3 supplies both the Id attribute and the chNFe tag.
 * Fields 2, 4 and 5 give tpAmb, nSeqRegSaida and dtHrRegSaida. The start tag is built outside the
 * try, and no end tag is written here, so regSaida stays open for the middle, child and footer
 * commands.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    public class RegSaidaBodyCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public RegSaidaBodyCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            string[] c = this.Data.Split(Separator);

            // The line needs at least 4 fields before anything is appended. With only 3 fields,
            // c[3] throws on this line, which sits outside the catch blocks, so the exception
            // reaches the caller.
            sb.Append("<regSaida xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + c[_version] + "\" Id=\"" + c[_chNFe] + "\">");

            try
            {
                if (this.Data != null)
                {
                    AddTag("tpAmb", c[_tpAmb], sb, NotaRegistro, "regSaida");
                    AddTag("chNFe", c[_chNFe], sb, NotaRegistro, "regSaida");
                    AddTag("nSeqRegSaida", c[_nSeqRegSaida], sb, NotaRegistro, "regSaida");
                    AddTag("dtHrRegSaida", c[_dtHrRegSaida], sb, NotaRegistro, "regSaida");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistro, "<regSaida>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistro, "<regSaida>", "", "Erro não identificado", ex.Message));
            }
        }

        private static readonly int _version = 1;
        private static readonly int _tpAmb = 2; 
        private static readonly int _chNFe = 3; 
        private static readonly int _nSeqRegSaida = 4; 
        private static readonly int _dtHrRegSaida = 5;
    }
}
