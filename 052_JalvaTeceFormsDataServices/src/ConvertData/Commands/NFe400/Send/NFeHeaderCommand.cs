/*
 * Opens the NFe root and the infNFe element and writes the versao and Id attributes from columns 1
 * and 2. The start tag is completed but both elements stay open for NFeFooterCommand. Along the
 * way it sets shared engine state: Engine.Version as an integer and Engine.DigitVerifier computed
 * from the access key. When CalcDigitVerifier is on, the Id column is rewritten with that digit
 * before it is written. Failures are reported through Engine.CreateError rather than thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeHeaderCommand(string data) : base(data) {


        }

        private static readonly int _version = 1;
        private static readonly int _id = 2;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
           
            try {
                // With automatic fields on and an empty version column, the configured
                // AutomaticVersion is used instead. Dots are removed in either case, so "4.00"
                // becomes "400".
                string versao = columns[_version];
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(columns[_version])) {
                     versao = Engine.Parans.AutomaticVersion;
                    versao = versao.Replace(".", "");
                   }else
                {
                    versao = columns[_version].Replace(".", "");
                }

                // If the text left after removing dots is not an integer, for example an empty
                // string, this throws FormatException, which the general catch reports.
                Engine.Version = Convert.ToInt32(versao);
                // Takes the 43 characters that follow the first three, whatever those three are,
                // for example "NFe" plus 43 key digits. An Id shorter than 46 characters throws
                // ArgumentOutOfRangeException, which is caught below.
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(columns[_id].Substring(3, 43));

                if (Engine.Parans.CalcDigitVerifier) {
                    var idNFe = columns[_id];

                    // If the key, with any NFe prefix removed, already has 44 characters, its last
                    // character is dropped so the computed digit replaces it. A 43-character key
                    // simply gets the digit appended.
                    if ((idNFe.StartsWith("NFe") ? idNFe.Substring(3) : idNFe).Length == 44)
                    {
                        idNFe = idNFe.Remove(idNFe.Length - 1);
                    }

                    idNFe += Engine.DigitVerifier;
                    columns[_id] = idNFe;
                }

                sb.Append("<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe versao=\"");

                // The same condition as above decides the attribute text. The configured version
                // is written with its dots, while Engine.Version holds the dotless integer.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(columns[_version]))
                {
                    sb.Append(Engine.Parans.AutomaticVersion).Append("\"");  

                } else {
                    sb.Append(columns[_version] + "\"");

                if (string.IsNullOrEmpty(columns[_version])) {
                    Engine.CreateError(new TransformError(
                        NumberLine,
                        Nota,
                        "<NFe>",
                        "",
                        "Campo  versão obrigatório.",
                        ""
                    ));
                }
                }

                sb.Append(" Id=\"")
                 .Append(columns[_id])
                 .Append("\">");

            } catch (System.IndexOutOfRangeException e) {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    Nota,
                    "<NFe>",
                    "",
                    "Faltou campos necessários",
                    e.Message
                 ));
            } catch (System.Exception e) {
                 Engine.CreateError(new TransformError(
                     NumberLine,
                     Nota,
                     "<NFe>",
                     "",
                     "Erro não identificado",
                     e.Message
                  ));
            }
        }
    }
}
