/*
 * Shared base for address blocks. A subclass supplies the group's opening tag, and Execute writes
 * that tag, fills the address fields from the split line, and writes the matching closing tag.
 * Required fields go through AddTag with field 0 as the record code and the group tag. The fields
 * xCpl, CEP, cPais, xPais and fone are optional. Because the group tag also produces the closing
 * tag, each block is self-contained.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public abstract class CTeUtilExecuteAddress 
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int id = 0;

        private static readonly int xLgr = 1;
        private static readonly int nro = 2;
        private static readonly int xCpl = 3;
        private static readonly int xBairro = 4;
        private static readonly int cMun = 5;
        private static readonly int xMun = 6;
        private static readonly int CEP = 7;
        private static readonly int UF = 8;
        private static readonly int cPais = 9;
        private static readonly int xPais = 10;
        private static readonly int fone = 11;

        /// <summary>
        /// Holds the opening tag, such as "&lt;abc&gt;". Execute rewrites it into its closing form,
        /// so after one call it no longer holds the opening tag.
        /// </summary>
        private string grupo;

        public CTeUtilExecuteAddress(string data, string grupo) 
            : base(data)
        {
            this.grupo = grupo;
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append(grupo);
            string[] dtte = Data.Split(Separator);
            try
            {
                AddTag("xLgr", dtte[xLgr], sb, dtte[id], grupo);
                AddTag("nro", dtte[nro], sb, dtte[id], grupo);
                AddOptionalTag("xCpl", dtte[xCpl], sb);
                AddTag("xBairro", dtte[xBairro], sb, dtte[id], grupo);
                AddTag("cMun", dtte[cMun], sb, dtte[id], grupo);
                AddTag("xMun", dtte[xMun], sb, dtte[id], grupo);
                AddOptionalTag("CEP", dtte[CEP], sb);
                AddTag("UF", dtte[UF], sb, dtte[id], grupo);
                // These three pass the array and an index rather than an indexed value, so a line
                // that ends before field 9 raises no exception on this line.
                AddOptionalTag("cPais", dtte, cPais, sb);
                AddOptionalTag("xPais", dtte, xPais, sb);
                AddOptionalTag("fone", dtte, fone, sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, dtte[id], 
                    grupo, "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, dtte[id], 
                    grupo, "", "Problema não identificado", ex.Message));
            }
            finally
            {
                // Replacing every "<" turns "<abc>" into "</abc>". This runs in the finally, so
                // the block is closed even after an error.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }
        }
    }
}
