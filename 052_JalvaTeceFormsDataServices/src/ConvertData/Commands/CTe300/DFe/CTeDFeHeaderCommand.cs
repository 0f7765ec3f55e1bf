/*
 * Starts a distDFeInt document by writing the XML declaration and the root element with its versao
 * attribute. It also sets Engine.Version to that version read as an integer. The version comes
 * from field 1, or from Parans.AutomaticVersion when InsertAutomaticFields is on and the field is
 * empty. Dots are removed only for the integer, so the attribute keeps the text as given. Failures
 * go to Engine.CreateError, and CTeDFeFooterCommand closes the element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.DFe
{
    public class CTeDFeHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Private Fields

        /// <summary>
        /// Position of the version in the split line; field 0 is not read.
        /// </summary>
        private static readonly int _Version = 1;

        #endregion Private Fields

        #region Public Constructors

        public CTeDFeHeaderCommand(string data) : base(data)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Execute(StringBuilder sb)
        {
            string[] lineSplit = Data.Split(Separator);
            // Read before the try block, so a line without field 1 is reported as missing fields
            // before the read.
            if (lineSplit.Length <= _Version)
            {
                // Returns without writing anything, so no declaration or root element is produced
                // for such a line.
                Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "", "Faltou campos necessários", ""));
                return;
            }
            // This value is overwritten by both branches below; it ends up as the version with
            // every dot removed.
            string version = lineSplit[_Version];
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(lineSplit[_Version]))
            {
                // The configured automatic version is only used when the switch is on and the line
                // left the field empty.
                version = Engine.Parans.AutomaticVersion;
                version = version.Replace(".", "");
            }
            else
            {
                version = lineSplit[_Version].Replace(".", "");
            }

            try
            {
                // The dot-free text is parsed as an int. For example "3.00" becomes "300" and
                // Engine.Version becomes 300. Non-numeric text such as "3.0a" throws
                // FormatException before anything is appended to sb.
                Engine.Version = Convert.ToInt32(version);

                // The declaration and root are appended only after the parse succeeded, so a bad
                // version leaves sb untouched.
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><distDFeInt xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"");
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(lineSplit[_Version]))
                {
                    // The attribute gets the configured version with its dots kept, e.g. "3.00"
                    // and not "300".
                    sb.Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                {
                    // The attribute takes field 1 exactly as it appears in the line.
                    sb.Append(lineSplit[_Version]).Append("\">");

                    if (string.IsNullOrEmpty(lineSplit[_Version]))
                    {
                        Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "", "Campo  versão obrigatório.", ""));
                    }
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                // FormatException or OverflowException from Convert.ToInt32 lands here, e.g. a
                // version whose digits exceed int range.
                Engine.CreateError(new TransformError(NumberLine, NotaDFeHeader, "<distDFeInt>", "", "Erro não identificado", ex.Message));
            }
        }

        #endregion Public Methods
    }
}
