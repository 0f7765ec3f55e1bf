/*
 * Writes one trem element from the first separated line of Data: xPref, an optional dhTrem, xOri,
 * xDest and qVag, taken from positions 1 to 5. The opening tag is appended before parsing, and the
 * closing tag is appended in a finally block, so the element stays closed even when a field is
 * missing and the error is recorded through Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalFerrovTremCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		/// <summary>
		/// Positions 1 to 5 of the split line. Index 0 is unused, so at least six fields are
		/// needed.
		/// </summary>
		private static readonly int xPref = 1;
		private static readonly int dhTrem = 2;
		private static readonly int xOri = 3;
		private static readonly int xDest = 4;
		private static readonly int qVag = 5;

		public MDFeInfModalFerrovTremCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                // The tag is opened before the split, so the finally below is what keeps it
                // balanced.
                sb.Append("<trem>");
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    this.AddTag("xPref", parts[xPref], sb, ManifestoInfModalFerrovTrem, "<trem>");
                    // dhTrem goes through AddOptionalTag, which is given no error context, unlike
                    // the required tags around it.
                    this.AddOptionalTag("dhTrem", parts[dhTrem], sb);
                    this.AddTag("xOri", parts[xOri], sb, ManifestoInfModalFerrovTrem, "<trem>");
                    this.AddTag("xDest", parts[xDest], sb, ManifestoInfModalFerrovTrem, "<trem>");
                    this.AddTag("qVag", parts[qVag], sb, ManifestoInfModalFerrovTrem, "<trem>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // With fewer than six fields, the tags already written stay in the builder,
                    // and this error is recorded.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalFerrovTrem
                        , "<trem>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalFerrovTrem
                        , "<trem>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
                finally
                {
                    // Runs on success and after either catch, so </trem> is always appended once
                    // <trem> has been.
                    sb.Append("</trem>");
                }
            }
        }
    }
}
