/*
 * Shared base for address commands. One record of separated fields becomes an address element
 * whose opening tag is the grupo string supplied by the subclass constructor. Fields sit at fixed
 * positions 1 to 11. Required ones go through AddTag with field 0 and grupo as error context;
 * optional ones go through AddOptionalTag. The closing tag is derived from grupo itself, so a
 * subclass supplies only the tag and the record.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    //para evitar repetição de código
    public abstract class CTeUtilExecuteAddress : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Opening tag text such as "&lt;x&gt;". Execute overwrites it with the closing form, and
        /// the output is well-formed only when it is a bare opening tag without attributes.
        /// </summary>
        private string grupo;
        private static readonly int id = 0;
        /// <summary>
        /// Positions 1 to 11 in the order the child tags are written; index 0 is used only as the
        /// error identifier.
        /// </summary>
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
        public CTeUtilExecuteAddress(string data, string grupo) : base(data)
        {
            this.grupo = grupo;
        }

        public void Execute(StringBuilder sb)
        {
            // Opening tag is written before the split, so the finally block always has a matching
            // element to close.
            sb.Append(grupo);
            string[] fields = this.Data.Split(new char[] { Separator });
            try
            {
                AddTag("xLgr", fields[xLgr], sb, fields[id], grupo);
                AddTag("nro", fields[nro], sb, fields[id], grupo);
                // xCpl and CEP are indexed here, so a record ending before them still goes to the
                // missing-field catch.
                AddOptionalTag("xCpl", fields[xCpl], sb);
                AddTag("xBairro", fields[xBairro], sb, fields[id], grupo);
                AddTag("cMun", fields[cMun], sb, fields[id], grupo);
                AddTag("xMun", fields[xMun], sb, fields[id], grupo);
                AddOptionalTag("CEP", fields[CEP], sb);
                AddTag("UF", fields[UF], sb, fields[id], grupo);
                // These trailing fields use the overload that takes the whole array and an index,
                // so the lookup is done by AddOptionalTag rather than in this method.
                AddOptionalTag("cPais", fields, cPais, sb);
                AddOptionalTag("xPais", fields, xPais, sb);
                AddOptionalTag("fone", fields, fone, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], grupo, "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], grupo, "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Every "<" becomes "</", so "<x>" turns into "</x>". The catch blocks above
                // already ran with the opening form, so error reports name the opening tag.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }
        }
    }
}
