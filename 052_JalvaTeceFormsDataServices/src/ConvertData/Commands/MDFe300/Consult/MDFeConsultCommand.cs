/*
 * Writes a consultation line's access key as an mdfe tag and, when a third field exists, the
 * consultation type as an optional tpConsulta tag. Failures are recorded through
 * Engine.CreateError with the line number rather than thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Consult
{
    public class MDFeConsultCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeConsultCommand(string data) : base(data)
        {
        }

        private int _chaveAcesso = 1;
        private int _tpConsulta = 2;

        public void Execute(StringBuilder sb)
        {
            var split = Data.Split(Separator);

            try
            {
                // Throwing here sends an empty key to the missing-field catch below, so no empty
                // mdfe tag is written.
                if (string.IsNullOrEmpty(split[_chaveAcesso]))
                    throw new IndexOutOfRangeException(
                        "O índice estava fora dos limites da matriz.");

                AddTag("mdfe", split[_chaveAcesso], sb, ManifestoConsult, "<consulta>");

                // Example: a line split into two fields ends after mdfe; with three fields, the
                // third is passed to AddOptionalTag.
                if (split.Length > 2)
                    AddOptionalTag("tpConsulta", split[_tpConsulta], sb);
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoConsult, "<consulta>", "",
                    "Faltou campos necessários",
                    ioore.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoConsult, "<consulta>", "",
                    "Erro não identificado",
                    e.Message));
            }
        }
    }
}
