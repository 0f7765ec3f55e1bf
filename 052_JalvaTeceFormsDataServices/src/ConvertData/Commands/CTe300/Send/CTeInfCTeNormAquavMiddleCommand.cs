/*
 * Appends the remaining <aquav> children (nViag, direc, irin and tpNav) without writing any
 * enclosing tag of its own. It reads positions 4 to 7 of the first line of Data, so a record needs
 * at least eight fields. Failures are recorded against the ConhecimentoAquav section with the
 * <aquav> parent, the same section the aquav header command uses.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavMiddleCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Indexes start at 4; positions 0 to 3 are not read by this command.
        /// </summary>
        private static readonly int nViag = 4;
        private static readonly int direc = 5;
        private static readonly int irin = 6;
        private static readonly int tpNav = 7;

        public CTeInfCTeNormAquavMiddleCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                string[] array = reader.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("nViag", array[nViag], sb);
                    AddTag("direc", array[direc], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("irin", array[irin], sb, ConhecimentoAquav, "<aquav>");
                    AddOptionalTag("tpNav", array[tpNav], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a seven-field record (indexes 0 to 6) writes nViag, direc and irin,
                    // then array[7] throws and this error is logged. Nothing in this command
                    // closes <aquav>.
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquav, "<aquav>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquav, "<aquav>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
