/*
 * Closes an <infUnidTransp> element opened by CTeInfCTeNormInfDocInfUnidTranspHeaderCommand, first
 * writing the optional qtdRat value from position 3 of its own record. Anything written between
 * that header and this command, such as <lacUnidTransp> seals, ends up inside the element.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfUnidTranspFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        /// <summary>
        /// Only index 3 is read; positions 1 and 2 of this record are skipped.
        /// </summary>
        private static readonly int qtdRat = 3;

        public CTeInfCTeNormInfDocInfUnidTranspFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] fields = this.Data.Split(new char[] { Separator });
            try
            {
                AddOptionalTag("qtdRat", fields[qtdRat], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                // String.Split always returns at least one element, so fields[id] is available
                // here even for a short record.
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], "<infUnidTransp>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], "<infUnidTransp>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Appended on every path, so the element opened by the header is closed even after
                // an error.
                sb.Append("</infUnidTransp>");
            }
        }

    }
}
