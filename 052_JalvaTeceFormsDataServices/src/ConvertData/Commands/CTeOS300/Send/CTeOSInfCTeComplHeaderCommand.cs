/*
 * Opens the compl element and writes xCaracAd, xCaracSer, xEmi and xObs from record fields 1 to 4
 * through AddOptionalTag, leaving compl open for the compl footer command to close. Failures are
 * reported to the engine under the ConhecimentoIde code with the <compl> tag.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeComplHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        static readonly int xCaracAd = 1;
        static readonly int xCaracSer = 2;
        static readonly int xEmi = 3;
        static readonly int xObs = 4;

        public CTeOSInfCTeComplHeaderCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var line = Data.Split(Separator);

            try
            {
                // The opening tag is written before any field is read, so a short record keeps
                // <compl> and any tags already written; for example, a three-field record writes
                // xCaracAd and xCaracSer, then fails on xEmi.
                sb.Append("<compl>");

                AddOptionalTag("xCaracAd", line[xCaracAd], sb);
                AddOptionalTag("xCaracSer", line[xCaracSer], sb);
                AddOptionalTag("xEmi", line[xEmi], sb);                
                AddOptionalTag("xObs", line[xObs], sb);
            }
            catch (IndexOutOfRangeException ioex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<compl>", "", "Falta Campos", ioex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<compl>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
