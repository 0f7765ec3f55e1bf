/*
 * Writes an address group whose opening tag comes from the caller in grupo. It fills xLgr through
 * xPais from fields 1 to 10, with xCpl, CEP, cPais and xPais optional. Field 0 is the key passed
 * to AddTag and to every TransformError, and finally derives the closing tag from grupo.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeTomaEnderTomaCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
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

        /// <summary>
        /// Opening tag text, such as &lt;enderToma&gt;. Execute overwrites it with the closing
        /// form, so after Execute returns, the field holds the closing tag.
        /// </summary>
        private string grupo;

        public CTeTomaEnderTomaCommand(string data,string grupo) : base(data)
        {
            this.grupo = grupo;
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append(grupo);

            // This splits all of Data, not only its first line. Split returns at least one
            // element, so lineHeader[id] is available to the catch blocks even when later
            // positions are missing.
            var lineHeader = Data.Split(Separator);

            try
            {
                AddTag("xLgr", lineHeader[xLgr],sb, lineHeader[id], grupo);
                AddTag("nro", lineHeader[nro], sb, lineHeader[id], grupo);
                AddOptionalTag("xCpl", lineHeader[xCpl], sb);
                AddTag("xBairro", lineHeader[xBairro], sb, lineHeader[id], grupo);
                AddTag("cMun", lineHeader[cMun], sb, lineHeader[id], grupo);
                AddTag("xMun", lineHeader[xMun], sb, lineHeader[id], grupo);
                AddOptionalTag("CEP", lineHeader[CEP], sb);
                AddTag("UF", lineHeader[UF], sb, lineHeader[id], grupo);
                AddOptionalTag("cPais", lineHeader[cPais], sb);
                AddOptionalTag("xPais", lineHeader[xPais], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, lineHeader[id], grupo, "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, lineHeader[id], grupo, "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Every < becomes </, so <enderToma> turns into </enderToma>. grupo must be a
                // single opening tag for this to yield its closing tag.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }
        }
    }
}
