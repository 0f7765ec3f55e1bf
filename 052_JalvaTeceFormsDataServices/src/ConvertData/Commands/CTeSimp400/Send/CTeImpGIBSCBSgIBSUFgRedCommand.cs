/*
 * Writes a gRed element with two required fields, pRedAliq at index 1 and pAliqEfet at index 2 of
 * the first data line split on Separator. Both go through AddTag, a failing field is reported
 * through Engine.CreateError, and finally appends the closing tag so the element stays balanced.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgIBSUFgRedCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split line; index 0 is never read by this command, so the data
        /// fields start at 1.
        /// </summary>
        private static readonly int pRedAliq = 1;
        private static readonly int pAliqEfet = 2;

        public CTeImpGIBSCBSgIBSUFgRedCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
                sb.Append("<gRed>");

                try
                {
                    AddTag("pRedAliq", values[pRedAliq], sb, ConhecimentoImpGIBSCBSgIBSUFgRed, "<gRed>");
                    AddTag("pAliqEfet", values[pAliqEfet], sb, ConhecimentoImpGIBSCBSgIBSUFgRed, "<gRed>");

                }
                catch (IndexOutOfRangeException i)
                {
                    // IndexOutOfRangeException derives from Exception, so this specific handler
                    // must stay before the general one; in the reverse order the code does not
                    // compile.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgRed, "<gRed>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgRed, "<gRed>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.AppendLine("</gRed>");
                }
            }
        }
    }

}
