/*
 * Appends the closing cteCancInut tag that CTeCanInuCommand leaves open; the data line is not read
 * at all.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.CanInu
{
    public class CTeCanInuFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Public Constructors

        public CTeCanInuFooterCommand(string data) : base(data)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Execute(StringBuilder sb)
        {
            // Only this fixed text is written, whatever the line holds.
            sb.Append("</cteCancInut>");
        }

        #endregion Public Methods
    }
}
