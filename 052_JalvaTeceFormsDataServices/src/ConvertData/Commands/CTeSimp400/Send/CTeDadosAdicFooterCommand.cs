/*
 * Closes the dadosAdic element; it pairs with the header command's opening tag, so it must run
 * after that command and after every command writing content inside it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeDadosAdicFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</dadosAdic>"); 
        }

    }
}
