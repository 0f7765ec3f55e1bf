/*
 * Appends an empty BloquearImpressao element as a marker. Data is never read, so the output does
 * not depend on the input line.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System.Text;

    public class NFeDadosAdicBloquearImpressaoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDadosAdicBloquearImpressaoCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            // No fields are parsed, so this command never records an error.
            sb.Append("<BloquearImpressao></BloquearImpressao>");
        }
    }
}
