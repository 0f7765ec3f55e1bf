/*
 * Writes a complete consNSU element whose single NSU tag comes from field 1 of the line split on
 * Separator. A line without field 1 is reported as missing fields through Engine.CreateError. Any
 * other exception raised while writing is reported as an unidentified error, and neither case is
 * rethrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.DFe
{
    public class CTeDFeConsNSUCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Private Fields

        /// <summary>
        /// Position of the NSU value in the split line; field 0 is not read.
        /// </summary>
        private int _NSU = 1;

        #endregion Private Fields

        #region Public Constructors

        public CTeDFeConsNSUCommand(string data) : base(data)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Execute(StringBuilder sb)
        {
            string[] lineSplit = Data.Split(Separator);
            try
            {
                // The opening tag, the NSU tag and the closing tag are appended in this order
                // within one try block.
                sb.Append("<consNSU>");
                AddTag("NSU", lineSplit[_NSU], sb, NotaDFeConsNSU, "<consNSU>");
                sb.Append("</consNSU>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line split into a single field lands here, because lineSplit[1] does not
                // exist.
                Engine.CreateError(new TransformError(NumberLine, NotaDFeConsNSU, "<consNSU>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeConsNSU, "<consNSU>", "", "Erro não identificado", ex.Message));
            }
        }

        #endregion Public Methods
    }
}
