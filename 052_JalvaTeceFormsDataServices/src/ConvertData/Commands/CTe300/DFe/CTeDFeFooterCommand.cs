/*
 * Appends the closing distDFeInt tag for the root element that CTeDFeHeaderCommand opens; the data
 * line is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.DFe
{
    public class CTeDFeFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Public Constructors

        public CTeDFeFooterCommand(string data) : base(data)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Execute(StringBuilder sb)
        {
            // Only this fixed text is written, whatever the line holds.
            sb.Append("</distDFeInt>");
        }

        #endregion Public Methods
    }
}
