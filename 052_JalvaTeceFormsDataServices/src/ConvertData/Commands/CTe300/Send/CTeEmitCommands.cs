/*
 * Produces the emit element. The header command opens emit and writes CNPJ, IE, IEST, xNome and
 * xFant. The address command writes a caller-supplied group holding the street-through-phone
 * fields and then closes that group. The footer writes the optional CRT and closes emit. Each
 * Execute splits its record on Separator, maps fixed indexes to tags, and sends index or other
 * failures to Engine.CreateError rather than throwing. Only the address command takes its record
 * code from the line itself (field 0); the header and footer use ConhecimentoEmit.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeEmitEnderEmitCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Holds the opening tag passed to the constructor; Execute overwrites it in place with the
        /// closing tag.
        /// </summary>
        private string grupo;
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

        public CTeEmitEnderEmitCommand(string data, string grupo) : base(data)
        {
            this.grupo = grupo;
        }

        public void Execute(StringBuilder sb)
        {
            // The group tag is appended before Split and outside try, so it is written even when
            // every field fails.
            sb.Append(grupo);
            var array = Data.Split(Separator);
            try
            {
                AddTag("xLgr", array[xLgr], sb, array[id], grupo);
                AddTag("nro", array[nro], sb, array[id], grupo);
                AddOptionalTag("xCpl", array[xCpl], sb);
                AddTag("xBairro", array[xBairro], sb, array[id], grupo);
                AddTag("cMun", array[cMun], sb, array[id], grupo);
                AddTag("xMun", array[xMun], sb, array[id], grupo);
                AddOptionalTag("CEP", array[CEP], sb);
                AddTag("UF", array[UF], sb, array[id], grupo);
                AddOptionalTag("fone", array[fone], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                // Split always returns at least one element, so array[id] is in range here even
                // when the line is too short.
                Engine.CreateError(new TransformError(NumberLine, array[id], grupo, "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], grupo, "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Example: a group of "<abc>" becomes "</abc>". Because the field is overwritten,
                // a second Execute on the same instance would start from the closing tag.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }
        }
    }

    public class CTeEmitFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public static readonly int CRT = 6;

        public CTeEmitFooterCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var array = Data.Split(Separator);
            try
            {
                // The array-and-index overload is used, so this call site does no indexing of its
                // own.
                AddOptionalTag("CRT", array, CRT, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</emit>");
            }
        }
    }

    public class CTeEmitHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1, IE = 2, IEST = 3, xNome = 4, xFant = 5;

        public CTeEmitHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var array = Data.Split(Separator);
            try
            {
                sb.Append("<emit>");
                AddTag("CNPJ", array[CNPJ], sb, ConhecimentoEmit, "<emit>");
                AddTag("IE", array[IE], sb, ConhecimentoEmit, "<emit>");
                AddOptionalTag("IEST", array[IEST], sb);
                AddTag("xNome", array[xNome], sb, ConhecimentoEmit, "<emit>");
                // xFant goes through the array-and-index overload. IEST, just above, indexes the
                // array directly and throws on a short line.
                AddOptionalTag("xFant", array, xFant, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
