/*
 * Turns the first line of a separated text record into an infEmbComb XML fragment with cEmbComb
 * and xBalsa children, and appends it to the caller's StringBuilder. Fields are picked by fixed
 * position and written through AddTag. Failures are recorded through Engine.CreateError as
 * TransformError entries rather than thrown.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalAquavInfEmbCombCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		/// <summary>
		/// Field positions in the split line. Index 0 is never read, so the line needs at least
		/// three fields.
		/// </summary>
		private static readonly int cEmbComb = 1;
		private static readonly int xBalsa = 2;

		public MDFeInfModalAquavInfEmbCombCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (var reader = new StringReader(this.Data))
            {
                // Only the first line of Data is split, and the split runs before the try, so only
                // failures while writing tags become transform errors.
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    sb.Append("<infEmbComb>");

                    this.AddTag("cEmbComb", parts[cEmbComb], sb, ManifestoInfModalAquavInfEmbComb, "<infEmbComb>");
                    this.AddTag("xBalsa", parts[xBalsa], sb, ManifestoInfModalAquavInfEmbComb, "<infEmbComb>");

                    sb.Append("</infEmbComb>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Reached when the line has two or fewer fields, for example "X|123" gives
                    // parts.Length 2, so parts[2] throws.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfEmbComb
                        , "<infEmbComb>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfEmbComb
                        , "<infEmbComb>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
            }
        }
    }
}
