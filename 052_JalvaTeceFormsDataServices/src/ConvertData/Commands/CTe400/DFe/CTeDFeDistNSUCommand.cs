/*
 * Builds the distNSU element of a DFe distribution request from one text line. The line is split
 * on the shared separator, and the field at index 1 becomes the ultNSU tag inside distNSU. Errors
 * are not thrown; they go to the engine as transform errors tagged with the current line number
 * and the distNSU context.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.DFe
{
    public class CTeDFeDistNSUCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private int _ultNSU = 1;

        public CTeDFeDistNSUCommand(String data)
            : base(data)
        {
        }
 
        public void Execute(StringBuilder sb)
        {
            string[] comp = Data.Split(Separator);

            try
            {
                sb.Append(@"<distNSU>");
                AddTag("ultNSU", comp[_ultNSU], sb, NotaDFeDistNSU, "<distNSU>");
                sb.Append(@"</distNSU>");
            }
            catch (IndexOutOfRangeException ioore)
            {
                // Reached when the line has fewer than two fields, so comp[_ultNSU] does not
                // exist.
                this.Engine.CreateError(new TransformError(NumberLine, NotaDFeDistNSU, "<distNSU>", "", "Faltou campos necessários", ioore.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(NumberLine, NotaDFeDistNSU, "<distNSU>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
