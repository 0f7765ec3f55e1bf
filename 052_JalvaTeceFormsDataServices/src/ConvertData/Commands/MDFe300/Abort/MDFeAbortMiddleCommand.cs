/*
 * Checks the key field of an abort data line and writes it as a chave tag into the builder. The
 * line is split on the base class's separator, and field 1 must be exactly 44 characters long.
 * Every failure is reported through Engine.CreateError with the line number instead of being
 * thrown, so a bad line leaves no tag behind.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Abort
{
    public class MDFeAbortMiddleCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the key in the split line; field 0 is not read here.
        /// </summary>
        private static readonly int _chave = 1;

        public MDFeAbortMiddleCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var split = Data.Split(Separator);

            try
            {
                if (split[_chave].Length == 44)
                    AddTag("chave", split[_chave], sb, ManifestoAbort, "<abort>");
                else
                    Engine.CreateError(new TransformError(NumberLine, ManifestoAbort, "<abort>", "chave",
                        "Campo com valor inválido"));
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoAbort, "<abort>", "",
                    "Faltou campos necessários",
                    ioore.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoAbort, "<abort>", "",
                    "Erro não identificado",
                    e.Message));
            }
        }
    }
}
