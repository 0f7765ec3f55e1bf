/*
 * Writes a distNSU element wrapping one ultNSU tag. The tag's value is field 1 of the delimited
 * line, passed to AddTag under the NotaDFeDistNSU record with no check on its content. The _ultNSU
 * instance field sets which split position is read. Missing fields and other failures are recorded
 * on the engine as TransformErrors for this line with the <distNSU> label.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.DFe
{
    using System;
    using System.Linq;
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeDFeDistNSUCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private int _ultNSU = 1;

        // Fim da configuração da ordem e posição das informações
        public NFeDFeDistNSUCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] fields = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // The open and close tags bracket the single AddTag call, so each such line
                // produces one distNSU element with one ultNSU child.
                sb.Append("<distNSU>");
                this.AddTag("ultNSU", fields[this._ultNSU], sb, AbstractTransformToXmlNFe400.NotaDFeDistNSU, "<distNSU>");
                sb.Append("</distNSU>");
            }
            catch (IndexOutOfRangeException itor)
            {
                // Reached when the split has no index 1, for example a line with no separator, and
                // the exception message is kept on the error.
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeDistNSU,
                                    "<distNSU>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    itor.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeDistNSU,
                                    "<distNSU>",
                                    string.Empty,
                                    "Erro não identificado",
                                    ex.Message));
            }
        }
    }
}
