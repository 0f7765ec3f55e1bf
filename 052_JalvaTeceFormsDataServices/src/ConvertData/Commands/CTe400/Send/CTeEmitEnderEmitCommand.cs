/*
 * Writes an address group whose element name the caller supplies, filling it from columns 1 to 9
 * of the record. xLgr, nro, xBairro, cMun, xMun and UF are required, and xCpl, CEP and fone are
 * optional. Column 0 is passed as the section name for error reports. The group is opened before
 * the split and closed in finally by turning its opening tag into a closing one, so the element
 * stays balanced when a column is missing.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeEmitEnderEmitCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        //colunas por ordem separadas por ";"
        private static readonly int id = 0;
        private static readonly int xLgr = 1;
        private static readonly int nro = 2;
        private static readonly int xCpl = 3;
        private static readonly int xBairro = 4;
        private static readonly int cMun = 5;
        private static readonly int xMun = 6;
        private static readonly int CEP = 7;
        private static readonly int UF = 8;
        private static readonly int fone = 9;
        #endregion

        #region Atributtes
        /// <summary>
        /// The opening tag of the group as passed in, such as "&lt;enderEmit&gt;". It also names
        /// the group in error records.
        /// </summary>
        private string grupo;
        #endregion

        public CTeEmitEnderEmitCommand(string data, string grupo) : base(data)
        {
            this.grupo = grupo;
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            sb.Append(grupo);
            string[] campos = Data.Split(Separator);
            try
            {
                AddTag("xLgr", campos[xLgr], sb, campos[id], grupo);

                AddTag("nro", campos[nro], sb, campos[id], grupo);

                AddOptionalTag("xCpl", campos[xCpl], sb);

                AddTag("xBairro", campos[xBairro], sb, campos[id], grupo);

                AddTag("cMun", campos[cMun], sb, campos[id], grupo);

                AddTag("xMun", campos[xMun], sb, campos[id], grupo);

                AddOptionalTag("CEP", campos[CEP], sb);

                AddTag("UF", campos[UF], sb, campos[id], grupo);

                AddOptionalTag("fone", campos[fone], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, campos[id], grupo, "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, campos[id], grupo, "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Every "<" becomes "</", so "<enderEmit>" turns into "</enderEmit>". The field
                // itself is overwritten with the result, and after Execute it holds the closing
                // form.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }
        }
        #endregion
    }
}
