/*
 * Writes a complete distNSU element whose single ultNSU tag comes from field 1 of the line split
 * on Separator. A line without field 1 is reported as missing fields through Engine.CreateError.
 * Any other exception raised while writing is reported as an unidentified error, and neither case
 * is rethrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.DFe
{
    public class CTeDFeDistNSUCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Private Fields

        /// <summary>
        /// Position of the ultNSU value in the split line; field 0 is not read.
        /// </summary>
        private int _ultNSU = 1;

        #endregion Private Fields

        #region Public Constructors

        public CTeDFeDistNSUCommand(string data) : base(data)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Execute(StringBuilder sb)
        {
            string[] lineSplit = Data.Split(Separator);
            try
            {
                // The opening tag, the ultNSU tag and the closing tag are appended in this order
                // within one try block.
                sb.Append("<distNSU>");
                AddTag("ultNSU", lineSplit[_ultNSU], sb, NotaDFeDistNSU, "<distNSU>");
                sb.Append("</distNSU>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line split into a single field lands here, because lineSplit[1] does not
                // exist.
                Engine.CreateError(new TransformError(NumberLine, NotaDFeDistNSU, "<distNSU>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeDistNSU, "<distNSU>", "", "Erro não identificado", ex.Message));
            }
        }

        #endregion Public Methods
    }
}
