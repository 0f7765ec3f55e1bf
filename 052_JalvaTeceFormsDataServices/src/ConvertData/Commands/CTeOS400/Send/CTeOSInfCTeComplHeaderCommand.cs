/*
 * Opens the compl element and writes its four optional text fields, xCaracAd, xCaracSer, xEmi and
 * xObs, from fields 1 to 4 through AddOptionalTag. The element is left open for later commands and
 * closed by the compl footer command.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSInfCTeComplHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        static readonly int xCaracAd = 1;
        static readonly int xCaracSer = 2;
        static readonly int xEmi = 3;
        static readonly int xObs = 4;
        public CTeOSInfCTeComplHeaderCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            var head = Data.Split(Separator);
            try
            {
                 // The opening tag is written first. A line with only three fields still outputs
                 // <compl>, xCaracAd and xCaracSer before head[3] throws, and the 'Falta Campos'
                 // error is then recorded under ConhecimentoIde.
                 sb.Append("<compl>");
                 AddOptionalTag("xCaracAd", head[xCaracAd], sb);
                 AddOptionalTag("xCaracSer", head[xCaracSer], sb);
                 AddOptionalTag("xEmi", head[xEmi], sb);
                 AddOptionalTag("xObs",head[xObs],sb);
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoIde, "<compl>", "", "Falta Campos", ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoIde, "<compl>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
