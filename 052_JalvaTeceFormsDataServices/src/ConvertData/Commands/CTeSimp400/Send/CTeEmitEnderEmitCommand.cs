/*
 * Writes an address group whose opening tag is supplied by the caller, filling the required xLgr,
 * nro, xBairro, cMun, xMun and UF tags and the optional xCpl, CEP and fone tags from one
 * separator-split record. The opening tag is appended before parsing, and its closing form is
 * built and appended in finally, so the group is closed even when fields are missing or a tag
 * fails. Field 0 is not written; it only identifies the record in error reports.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeEmitEnderEmitCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 is never emitted as a tag; its value is passed as the error key to AddTag and
        /// TransformError, so reports point at this record.
        /// </summary>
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
        
        /// <summary>
        /// Holds an opening tag. Execute overwrites it with the closing form in finally, so the
        /// instance supports a single Execute call.
        /// </summary>
        private string grupo;

        public CTeEmitEnderEmitCommand(string data, string grupo)
            : base(data) {
            this.grupo = grupo;
         }

        public void Execute(StringBuilder sb)
        {
            // Appended before Split and outside try, so the group is opened even if parsing fails,
            // and finally always has an open tag to close.
            sb.Append(grupo);
            string[] campos = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("xLgr", campos[xLgr], sb, campos[id], grupo);
                AddTag("nro", campos[nro], sb, campos[id], grupo);
                // xCpl and CEP are optional in the output, but their fields are indexed here
                // before the call, so they must still be present as positions in the record.
                AddOptionalTag("xCpl", campos[xCpl], sb);
                AddTag("xBairro", campos[xBairro], sb, campos[id], grupo);
                AddTag("cMun", campos[cMun], sb, campos[id], grupo);
                AddTag("xMun", campos[xMun], sb, campos[id], grupo);
                AddOptionalTag("CEP", campos[CEP], sb);
                AddTag("UF", campos[UF], sb, campos[id], grupo);
                // Unlike xCpl and CEP, fone is passed as the array plus its index, so indexing
                // happens inside AddOptionalTag rather than at this line.
                AddOptionalTag("fone", campos, fone, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                // Indexing campos[id] here does not throw again, because Split always returns at
                // least one element.
                this.Engine.CreateError(new TransformError(this.NumberLine, campos[id], grupo, "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, campos[id], grupo, "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Replace turns every "<" into "</"; for example "<enderEmit>" becomes
                // "</enderEmit>". The result is also stored back into the field.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }
        }
    }
}
