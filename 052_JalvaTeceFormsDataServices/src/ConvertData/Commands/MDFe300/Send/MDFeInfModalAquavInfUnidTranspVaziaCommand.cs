/*
 * Converts one separated text line into an infUnidTranspVazia XML element with idUnidTranspVazia
 * and tpUnidTranspVazia children, appended to the shared StringBuilder. Only the first line of
 * Data is used, and fields are taken by fixed position. When fields are missing or another error
 * occurs, a TransformError carrying the line number and exception message is passed to
 * Engine.CreateError and Execute returns normally.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalAquavInfUnidTranspVaziaCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		/// <summary>
		/// Column positions after the split. Position 0 is skipped, so a valid line has at least
		/// three fields.
		/// </summary>
		private static readonly int idUnidTranspVazia = 1;
		private static readonly int tpUnidTranspVazia = 2;

		public MDFeInfModalAquavInfUnidTranspVaziaCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                // Text after the first newline is ignored. The split is not guarded by the try
                // below.
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    sb.Append("<infUnidTranspVazia>");

                    this.AddTag("idUnidTranspVazia", parts[idUnidTranspVazia], sb, ManifestoInfModalAquavInfUnidTranspVazia, "<infUnidTranspVazia>");
                    this.AddTag("tpUnidTranspVazia", parts[tpUnidTranspVazia], sb, ManifestoInfModalAquavInfUnidTranspVazia, "<infUnidTranspVazia>");

                    sb.Append("</infUnidTranspVazia>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Logged as Falta Campos when parts has fewer than three entries.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfUnidTranspVazia
                        , "<infUnidTranspVazia>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    // Any other failure gets the generic unidentified-problem description.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfUnidTranspVazia
                        , "<infUnidTranspVazia>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
            }
        }
    }
}
