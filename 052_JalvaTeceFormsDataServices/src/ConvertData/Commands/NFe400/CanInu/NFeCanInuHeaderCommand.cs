/*
 * Opens the nfeCancInut element and fills it from one delimited line: field 2 holds the key, field
 * 3 the cancellation reason and field 4 an optional inutilization reason. It first stores a check
 * digit computed from the key's first 43 characters on Engine.DigitVerifier. When
 * Engine.Parans.CalcDigitVerifier is set, it then rebuilds the key with that digit at the end. The
 * opening tag is appended before the try, so it is present even when a later step fails and only
 * an error is recorded. NFeCanInuFooterCommand supplies the closing tag.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.CanInu
{
    using System;
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using JalvaTec.eForms.DataServices.Extensions.Helper;

    public class NFeCanInuHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private static readonly int chNFe = 2;

        private static readonly int xMotivoCanc = 3;
        private static readonly int xMotivoInut = 4;

        // Fim da configuração da ordem e posição das informações
        public NFeCanInuHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var fields = this.Data.Split(AbstractTransformToXml.Separator);

            sb.Append("<nfeCancInut>");
            try
            {
                // The digit is computed and stored on the shared engine even when
                // CalcDigitVerifier is off. A key shorter than 43 characters makes Substring
                // throw, which lands in the generic catch.
                this.Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(fields[NFeCanInuHeaderCommand.chNFe].Substring(0, 43));
                if (this.Engine.Parans.CalcDigitVerifier)
                {
                    string chNFe = fields[NFeCanInuHeaderCommand.chNFe];

                    // A 44-character key loses its existing last character before the computed
                    // digit is appended. A 43-character key simply gains the digit.
                    if (chNFe.Length == 44)
                    {
                        chNFe = chNFe.Remove(chNFe.Length - 1);
                    }

                    chNFe += this.Engine.DigitVerifier;

                    fields[NFeCanInuHeaderCommand.chNFe] = chNFe;
                }

                // An "NFe" prefix is added on output, so a 44-character key produces a
                // 47-character chNFe value.
                this.AddTag("chNFe", "NFe" + fields[NFeCanInuHeaderCommand.chNFe], sb, AbstractTransformToXmlNFe400.NotaCanInu, "<nfeCancInut>");
                this.AddTag("xMotivoCanc", fields[NFeCanInuHeaderCommand.xMotivoCanc], sb, AbstractTransformToXmlNFe400.NotaCanInu, "<nfeCancInut>");
                // With exactly five fields, the inutilization reason is field 4, falling back to
                // the cancellation reason when field 4 is empty. With four fields, or more than
                // five, field 4 is not read and the cancellation reason is reused.
                if (fields.Length == 5)
                {
                    this.AddTag("xMotivoInut", fields[NFeCanInuHeaderCommand.xMotivoInut].Length > 0 ? fields[NFeCanInuHeaderCommand.xMotivoInut] : fields[NFeCanInuHeaderCommand.xMotivoCanc], sb, AbstractTransformToXmlNFe400.NotaCanInu, "<nfeCancInut>");
                }
                else
                {
                    this.AddTag("xMotivoInut", fields[NFeCanInuHeaderCommand.xMotivoCanc], sb, AbstractTransformToXmlNFe400.NotaCanInu, "<nfeCancInut>");
                }
            }
            catch (IndexOutOfRangeException itor)
            {
                // Reached when the line has fewer than four fields, because fields 2 and 3 are
                // read unconditionally.
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaCanInu,
                                    "<nfeCancInut>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    itor.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaCanInu,
                                    "<nfeCancInut>",
                                    string.Empty,
                                    "Erro não identificado",
                                    ex.Message));
            }
        }
    }
}
