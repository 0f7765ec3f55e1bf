/*
 * Closes the enviCTe root element that EnviCTeHeaderCommand opens, without reading the record
 * data. Everything written between the two commands ends up inside that root.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class EnviCTeFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public EnviCTeFooterCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            sb.Append("</enviCTe>");
        }
        #endregion
    }
}
