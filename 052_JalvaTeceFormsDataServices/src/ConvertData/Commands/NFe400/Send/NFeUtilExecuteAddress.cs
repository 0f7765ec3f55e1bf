/*
 * Serves as the base for address commands. It writes the opening tag given as grupo, then xLgr,
 * nro, xCpl, xBairro, cMun, xMun and UF, then optional CEP, cPais, xPais and fone, all from a
 * fixed field layout, and finally the matching closing tag. Field 0 is the record identifier
 * passed to AddTag and to the error reports, so each failure names the record that caused it.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public abstract class NFeUtilExecuteAddress : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Holds the opening tag string, for example "&lt;abc&gt;". Execute overwrites it with the
        /// closing form.
        /// </summary>
        private string grupo;

        private static readonly int id = 0;
        private static readonly int xLgr = 1;
        private static readonly int nro = 2;
        private static readonly int xCpl = 3;
        private static readonly int xBairro = 4;
        private static readonly int cMun = 5;
        private static readonly int xMun = 6;
        private static readonly int UF = 7;
        private static readonly int CEP = 8;
        private static readonly int cPais = 9;
        private static readonly int xPais = 10;
        private static readonly int fone = 11;

        public NFeUtilExecuteAddress(string data, string grupo) : base(data)
        {
            this.grupo = grupo;
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append(grupo);
            var c = Data.Split(AbstractTransformToXml.Separator);
            try
            {


                // xLgr, nro, xBairro, cMun, xMun and UF are indexed directly and are required.
                // xCpl at index 3 is also read directly, so it must exist even though its tag is
                // optional.
                AddTag("xLgr", c[xLgr], sb, c[id], grupo);
                AddTag("nro", c[nro], sb, c[id], grupo);
                AddOptionalTag("xCpl", c[xCpl], sb);
                AddTag("xBairro", c[xBairro], sb, c[id], grupo);
                AddTag("cMun", c[cMun], sb, c[id], grupo);
                AddTag("xMun", c[xMun], sb, c[id], grupo);
                AddTag("UF", c[UF], sb, c[id], grupo);
                // The trailing fields go through the array-and-index overload, which leaves the
                // handling of a short line to AddOptionalTag.
                AddOptionalTag("CEP", c, CEP, sb);
                AddOptionalTag("cPais", c, cPais, sb);
                AddOptionalTag("xPais", c, xPais, sb);
                AddOptionalTag("fone", c, fone, sb);

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, c[id], grupo, "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, c[id], grupo, "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Every "<" becomes "</", so "<abc>" closes as "</abc>". The field keeps this
                // closing form after Execute returns.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }

        }
    }
}
