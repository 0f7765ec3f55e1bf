/*
 * Opens the consMDFeNaoEnc element with a fixed namespace and the version taken from field 1 of
 * the line. If that field is missing, the IndexOutOfRangeException is caught, no opening tag is
 * appended and a missing-field error is recorded through Engine.CreateError. Any other failure
 * becomes an unidentified error.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.ConsultDocNotClosed
{
    public class MDFeConsultDocNotClosedHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int _version = 1;

        public MDFeConsultDocNotClosedHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var split = Data.Split(Separator);

            try
            {
                // The version text goes into the attribute as given, without the digit extraction
                // the consultation header performs.
                sb.AppendFormat("<consMDFeNaoEnc xmlns=\"http://www.portalfiscal.inf.br/mdfe\" versao=\"{0}\">",
                    split[_version]);
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoConsultDocNotClosed,
                    "<consMDFeNaoEnc>", "", "Faltou campos necessários",
                    ioore.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoConsultDocNotClosed,
                    "<consMDFeNaoEnc>", "", "Erro não identificado",
                    e.Message));
            }
        }
    }
}
