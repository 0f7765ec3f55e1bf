/*
 * Writes a gDevTrib element from the first line of its data, read through a StringReader, so
 * anything after the first line break is ignored. vDevTrib at index 1 is required and goes through
 * AddTag, and pDevTrib at index 2 goes through AddOptionalTag. Errors while filling the element
 * are passed to Engine.CreateError. The finally block closes the element whether or not a field
 * fails, so the opening tag is never left unmatched.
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
    public class CTeImpGIBSCBSgIBSUFgDevTribCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int vDevTrib = 1;
        /// <summary>
        /// The optional field sits after the required one in the line and is written after it.
        /// </summary>
        private static readonly int pDevTrib = 2;

        public CTeImpGIBSCBSgIBSUFgDevTribCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
                sb.Append("<gDevTrib>");

                try
                {
                    AddTag("vDevTrib", values[vDevTrib], sb, ConhecimentoImpGIBSCBSgIBSUFgDevTrib, "<gDevTrib>");
                    // The whole array and the index are passed instead of values[pDevTrib], so
                    // this call site does no indexing of its own, unlike the required field above.
                    AddOptionalTag("pDevTrib", values, pDevTrib, sb);

                }
                catch (IndexOutOfRangeException i)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgDevTrib, "<gDevTrib>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgDevTrib, "<gDevTrib>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.AppendLine("</gDevTrib>");
                }
            }
        }
    }
}
