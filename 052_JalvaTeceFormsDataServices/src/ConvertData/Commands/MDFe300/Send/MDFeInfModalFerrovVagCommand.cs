/*
 * Produces one vag element from the first separated line of Data, writing pesoBC, pesoR, tpVag,
 * serie, nVag, nSeq and TU in that order from positions 1 to 7. tpVag and nSeq go through
 * AddOptionalTag and the rest through AddTag with the vag context. The opening tag is appended
 * before parsing, and a finally block appends the closing tag, so a recorded error still leaves
 * the element closed.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalFerrovVagCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		/// <summary>
		/// Fixed positions 1 to 7. Index 0 is not read, so a complete line has at least eight
		/// fields.
		/// </summary>
		private static readonly int pesoBC = 1;
		private static readonly int pesoR = 2;
		private static readonly int tpVag = 3;
		private static readonly int serie = 4;
		private static readonly int nVag = 5;
		private static readonly int nSeq = 6;
		private static readonly int TU = 7;

		public MDFeInfModalFerrovVagCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                // The tag is opened outside the try, and the finally below closes it.
                sb.Append("<vag>");
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    this.AddTag("pesoBC", parts[pesoBC], sb, ManifestoInfModalFerrovVag, "<vag>");
                    this.AddTag("pesoR", parts[pesoR], sb, ManifestoInfModalFerrovVag, "<vag>");
                    // tpVag and nSeq are written with AddOptionalTag, which receives no error
                    // context, while the other five use AddTag.
                    this.AddOptionalTag("tpVag", parts[tpVag], sb);
                    this.AddTag("serie", parts[serie], sb, ManifestoInfModalFerrovVag, "<vag>");
                    this.AddTag("nVag", parts[nVag], sb, ManifestoInfModalFerrovVag, "<vag>");
                    this.AddOptionalTag("nSeq", parts[nSeq], sb);
                    this.AddTag("TU", parts[TU], sb, ManifestoInfModalFerrovVag, "<vag>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // For example, a line of six fields has no parts[7], so the tags before TU are
                    // already appended and the error is recorded here.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalFerrovVag
                        , "<vag>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalFerrovVag
                        , "<vag>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
                finally
                {
                    // Always appended after <vag>, whether parsing succeeded or an error was
                    // recorded.
                    sb.Append("</vag>");
                }
            }
        }
    }
}
