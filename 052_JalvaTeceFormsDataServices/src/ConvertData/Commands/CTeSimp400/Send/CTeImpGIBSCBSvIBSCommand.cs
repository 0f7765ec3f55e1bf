/*
 * Reads vIBS from index 1 of the first data line and hands it to AddTag. No element is opened or
 * closed here, so the value goes into whichever element is open in sb at that point. Any failure
 * is reported through Engine.CreateError.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Security.Principal;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSvIBSCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int vIBS = 1;

        public CTeImpGIBSCBSvIBSCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
         
                try
                {
                    // The parent name given here and in both error reports is gIBSCBS, which is
                    // not a tag this class writes itself.
                    AddTag("vIBS", values[vIBS], sb, ConhecimentoImpGIBSCBSvIBS, "<gIBSCBS>");
                    

                }
                catch (IndexOutOfRangeException i)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSvIBS, "<gIBSCBS>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSvIBS, "<gIBSCBS>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
