/*
 * Writes a consNSU element wrapping one NSU tag. The tag's value is field 1 of the delimited line,
 * passed to AddTag under the NotaDFeConsNSU record without a format check. The _NSU instance field
 * sets which split position is read. Missing fields and other failures are recorded on the engine
 * as TransformErrors carrying this line's number and the <consNSU> label.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.DFe
{
    using System;
    using System.Linq;
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeDFeConsNSUCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private int _NSU = 1;

        // Fim da configuração da ordem e posição das informações
        public NFeDFeConsNSUCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] fields = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // The open and close tags bracket the single AddTag call, so each such line yields
                // one consNSU element with one NSU child.
                sb.Append("<consNSU>");
                this.AddTag("NSU", fields[this._NSU], sb, AbstractTransformToXmlNFe400.NotaDFeConsNSU, "<consNSU>");
                sb.Append("</consNSU>");
            }
            catch (IndexOutOfRangeException itor)
            {
                // A line split into one element, such as one without any separator, has no index 1
                // and ends here with the exception message attached.
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeConsNSU,
                                    "<consNSU>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    itor.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeConsNSU,
                                    "<consNSU>",
                                    string.Empty,
                                    "Erro não identificado",
                                    ex.Message));
            }
        }
    }
}
