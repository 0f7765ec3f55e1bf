/*
 * Turns one delimited record into a complete infEntregaParcial element holding the required
 * qtdTotal and qtdParcial values. Unlike the header-style commands, it splits the whole Data
 * string rather than its first line. It also closes its own element in a finally block, so the
 * output stays balanced even when a field is missing.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfEntregaParcialCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 is not emitted as a tag. It is passed to AddTag and TransformError as the group
        /// label used in messages.
        /// </summary>
        private static readonly int id = 0;
        private static readonly int qtdTotal = 1;
        private static readonly int qtdParcial = 2;

        public MDFeInfDocInfMunDescargaInfEntregaParcialCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infEntregaParcial>");
            // The whole string is split, so a line break inside Data stays part of a field's
            // value.
            string[] fields = this.Data.Split(Separator);

            try
            {
                AddTag("qtdTotal", fields[qtdTotal], sb, fields[id],  "<infEntregaParcial>");
                AddTag("qtdParcial", fields[qtdParcial], sb, fields[id],  "<infEntregaParcial>");
            }
            catch (IndexOutOfRangeException e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, fields[id],  "<infEntregaParcial>", "", "Falta Campos", e.Message));
            }
            catch (Exception f)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, fields[id],  "<infEntregaParcial>", "", "Problema não identificado", f.Message));
            }
            finally 
            {
                // Runs on success and after either catch. A record with only two fields yields the
                // start tag, qtdTotal, an engine error and then this end tag.
                sb.Append("</infEntregaParcial>");
            }
        }
    }
}
