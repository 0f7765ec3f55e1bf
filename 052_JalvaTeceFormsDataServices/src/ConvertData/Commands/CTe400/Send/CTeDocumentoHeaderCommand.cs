/*
 * Opens the documento element without reading anything from its record. CTeDocumentoFooterCommand
 * writes the close tag, and whatever the commands run in between emit lands inside documento.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDocumentoHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDocumentoHeaderCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            sb.Append("<documento>");
        }
        #endregion
    }
}
