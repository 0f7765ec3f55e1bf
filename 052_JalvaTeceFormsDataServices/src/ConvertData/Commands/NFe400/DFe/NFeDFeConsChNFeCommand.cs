/*
 * Writes a consChNFe element wrapping a single chNFe tag. The tag's value is field 1 of the
 * delimited line, passed to AddTag with the NotaDFeConsChNFe record and no length or check-digit
 * handling. The _positionKey instance field fixes which split position is read. Missing fields and
 * other failures are logged on the engine as TransformErrors for this line under the <consChNFe>
 * label.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.DFe
{
    using System;
    using System.Linq;
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeDFeConsChNFeCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private int _positionKey = 1;

        // Fim da configuração da ordem e posição das informações
        public NFeDFeConsChNFeCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] fields = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // The open and close tags surround the single AddTag call, so each such line
                // yields one consChNFe element with one chNFe child.
                sb.Append("<consChNFe>");
                this.AddTag("chNFe", fields[this._positionKey], sb, AbstractTransformToXmlNFe400.NotaDFeConsChNFe, "<consChNFe>");
                sb.Append("</consChNFe>");
            }
            catch (IndexOutOfRangeException itor)
            {
                // Raised by the read of field 1 when the split gives a single element, for example
                // a line with no separator.
                this.Engine.CreateError(new TransformError(
                                                  this.NumberLine,
                                                  AbstractTransformToXmlNFe400.NotaDFeConsChNFe,
                                                  "<consChNFe>",
                                                  string.Empty,
                                                  "Faltou campos necessários",
                                                  itor.Message));
            }
            catch (Exception ex)
            {
                // Any other failure, including one from AddTag, is logged as unidentified with the
                // exception message.
                this.Engine.CreateError(new TransformError(
                                                  this.NumberLine,
                                                  AbstractTransformToXmlNFe400.NotaDFeConsChNFe,
                                                  "<consChNFe>",
                                                  string.Empty,
                                                  "Erro não identificado",
                                                  ex.Message));
            }
        }
    }
}
