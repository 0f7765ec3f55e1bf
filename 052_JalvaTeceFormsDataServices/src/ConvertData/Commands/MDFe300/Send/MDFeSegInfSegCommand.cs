/*
 * Writes an <infSeg> element with xSeg and CNPJ from fields 1 and 2 of the first line of the
 * command data. Both go through AddTag, which also receives the ManifestoSegInfSeg label and the
 * parent tag name.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeSegInfSegCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int xSeg = 1;

        private static readonly int CNPJ = 2;

        public MDFeSegInfSegCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(Data))
            {
                sb.Append("<infSeg>");
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("xSeg", array[xSeg], sb, ManifestoSegInfSeg, "<infSeg>");
                    // Unlike the infResp command, there is no CPF alternative here; field 2 is
                    // always written as CNPJ.
                    AddTag("CNPJ", array[CNPJ], sb, ManifestoSegInfSeg, "<infSeg>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoSegInfSeg, "<infSeg>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoSegInfSeg, "<infSeg>", "", "Problema não identificado", ex2.Message));
                }
                finally
                {
                    // Runs on success and after caught errors, keeping <infSeg> balanced. With a
                    // two-field line, xSeg is already written before the missing CNPJ is reported.
                    sb.Append("</infSeg>");
                }
            }
        }
    }
}
