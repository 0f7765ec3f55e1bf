/*
 * Opens the infCanc element with its Id attribute, taken from field 1 of the delimited line. The
 * field must start with "ID"; otherwise an error is recorded and no tag is written. When
 * Engine.Parans.CalcDigitVerifier is set, the check digit is computed from the 43 characters after
 * the prefix and stored on Engine.DigitVerifier. That digit is then appended to the Id in place of
 * a 44th key character. The attribute written is "ID" followed by what RemoveDocumentKeyPrefix
 * returns for the field.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Canc
{
    public class NFeCancInfHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private static readonly int Id = 1;

        // Fim da configuração da ordem e posição das informações
        public NFeCancInfHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var fields = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // The uppercase "ID" prefix is checked before any digit work, so a malformed Id
                // returns early without reaching the substring arithmetic below.
                if (!fields[NFeCancInfHeaderCommand.Id].StartsWith("ID"))
                {
                    this.Engine.CreateError(new TransformError(
                                        this.NumberLine,
                                        AbstractTransformToXmlNFe400.NotaCancInf,
                                        "<infCanc>",
                                        string.Empty,
                                        "Campo Id com formação incorreta"));
                    return;
                }

                if (this.Engine.Parans.CalcDigitVerifier)
                {
                    string id = fields[NFeCancInfHeaderCommand.Id];

                    // Characters 2 to 44 are checked, so the field needs at least 45 characters. A
                    // shorter field makes Substring throw and is reported as an unidentified
                    // error.
                    this.Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(fields[NFeCancInfHeaderCommand.Id].Substring(2, 43));

                    // An Id of "ID" plus 44 characters has its last character replaced by the
                    // computed digit; "ID" plus 43 characters simply gains it.
                    if (id.Substring(2).Length == 44)
                    {
                        id = id.Remove(id.Length - 1);
                    }

                    id += this.Engine.DigitVerifier;

                    fields[NFeCancInfHeaderCommand.Id] = id;
                }

                // "ID" is appended explicitly, so whatever RemoveDocumentKeyPrefix returns is
                // written after a fresh "ID".
                sb.Append("<infCanc Id=\"").Append("ID").Append(fields[NFeCancInfHeaderCommand.Id].RemoveDocumentKeyPrefix()).Append("\">");
            }
            catch (IndexOutOfRangeException itor)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaCancInf,
                                    "<infCanc>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    itor.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaCancInf,
                                    "<infCanc>",
                                    string.Empty,
                                    "Erro não identificado",
                                    ex.Message));
            }
        }
    }
}
