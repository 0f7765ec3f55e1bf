/*
 * Builds the enderEmit address block from one record line. Each field goes to a fixed index and is
 * written in that order. Street, number, district, city code, city name and UF go through AddTag.
 * Complement, CEP, phone and email go through AddOptionalTag. The block is opened before the
 * fields are read and closed in the finally block, so a closing tag follows even when reading
 * fails. Errors are recorded under ManifestoEmitEnderEmit.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeEmitEnderEmitCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Indices 1 to 10 of the split line, with index 0 never read, so a complete line has at
        /// least 11 fields.
        /// </summary>
        static readonly int xLgr = 1;
        static readonly int nro = 2;
        static readonly int xCpl = 3;
        static readonly int xBairro = 4;
        static readonly int cMun = 5;
        static readonly int xMun = 6;
        static readonly int CEP = 7;
        static readonly int UF = 8;
        static readonly int fone = 9;
        static readonly int email = 10;

        public MDFeEmitEnderEmitCommand(string data) 
            : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            // This is appended before the split and outside the try, so it is written on every
            // call.
            sb.Append("<enderEmit>");


            string[] fields = Data.Split(Separator);

            try
            {
                AddTag("xLgr", fields[xLgr], sb, ManifestoEmitEnderEmit, "<enderEmit>");
                AddTag("nro", fields[nro], sb, ManifestoEmitEnderEmit, "<enderEmit>");
                // Optional fields still need their index to exist. A line too short for xCpl
                // throws here, even though the element itself may be left out.
                AddOptionalTag("xCpl", fields[xCpl], sb);
                AddTag("xBairro", fields[xBairro], sb, ManifestoEmitEnderEmit, "<enderEmit>");
                AddTag("cMun", fields[cMun], sb, ManifestoEmitEnderEmit, "<enderEmit>");
                AddTag("xMun", fields[xMun], sb, ManifestoEmitEnderEmit, "<enderEmit>");
                AddOptionalTag("CEP", fields[CEP], sb);
                AddTag("UF", fields[UF], sb, ManifestoEmitEnderEmit, "<enderEmit>");
                AddOptionalTag("fone",fields[fone],sb);
                // Example: a line with 10 fields (indices 0 to 9) writes everything through fone,
                // throws on email at index 10, records "Falta Campos", and still gets its closing
                // tag from the finally block.
                AddOptionalTag("email",fields[email],sb);

            }
            catch (IndexOutOfRangeException exIndex)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoEmitEnderEmit, "<enderEmit>", "", "Falta Campos", exIndex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoEmitEnderEmit, "<enderEmit>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                // This runs on success and on every caught error, so each opening enderEmit
                // written above gets its closing tag.
                sb.Append("</enderEmit>");
            }
        }
    }
}
