/*
 * Writes the body tags of a distDFeInt request between the header and footer commands. tpAmb comes
 * from field 1 and cUFAutor from field 2. After them comes either CNPJ from field 3 or CPF from
 * field 4. A missing field is reported as missing fields and any other exception as an
 * unidentified error, both through Engine.CreateError.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.DFe
{
    public class CTeDFeMiddleCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Private Fields

        /// <summary>
        /// Positions in the split line; field 0 is not read and only one of the last two is
        /// written.
        /// </summary>
        private int _tpAmb = 1;
        private int _cUFAutor = 2;
        private int _CNPJ = 3;
        private int _CPF = 4;

        #endregion Private Fields

        #region Public Constructors

        public CTeDFeMiddleCommand(string data) : base(data)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Execute(StringBuilder sb)
        {
            string[] lineSplit = Data.Split(Separator);
            try
            {
                AddTag("tpAmb", lineSplit[_tpAmb], sb, NotaDFeMiddle, "<distDFeInt>");
                AddTag("cUFAutor", lineSplit[_cUFAutor], sb, NotaDFeMiddle, "<distDFeInt>");
                // The choice rests on the raw length of field 3. Exactly 14 characters writes
                // CNPJ. Any other length, including empty, writes field 4 as CPF, so such a line
                // still needs a field 4 or it is reported as missing fields.
                if (lineSplit[_CNPJ].Length == 14)
                {
                    AddTag("CNPJ", lineSplit[_CNPJ], sb, NotaDFeMiddle, "<distDFeInt>");
                }
                else
                {
                    AddTag("CPF", lineSplit[_CPF], sb, NotaDFeMiddle, "<distDFeInt>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Tags appended before the missing index was hit remain in sb.
                Engine.CreateError(new TransformError(NumberLine, NotaDFeMiddle, "<distDFeInt>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeMiddle, "<distDFeInt>", "", "Erro não identificado", ex.Message));
            }
        }

        #endregion Public Methods
    }
}
