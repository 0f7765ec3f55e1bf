/*
 * Builds an infTermCarreg element from one separated text line, with cTermCarreg and xTermCarreg
 * taken from fixed positions, and appends it to the shared StringBuilder. Execute reads only the
 * first line of Data. A short line or any other failure is reported to Engine.CreateError with the
 * line number and the infTermCarreg context, and the exception does not leave the method.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalAquavInfTermCarregCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		/// <summary>
		/// Index 0 of the split line is skipped, and fields 1 and 2 feed the two child tags.
		/// </summary>
		private static readonly int cTermCarreg = 1;
		private static readonly int xTermCarreg = 2;

		public MDFeInfModalAquavInfTermCarregCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                // Any text after the first line break in Data is ignored.
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    sb.Append("<infTermCarreg>");

                    this.AddTag("cTermCarreg", parts[cTermCarreg], sb, ManifestoInfModalAquavInfTermCarrega, "<infTermCarreg>");
                    this.AddTag("xTermCarreg", parts[xTermCarreg], sb, ManifestoInfModalAquavInfTermCarrega, "<infTermCarreg>");

                    sb.Append("</infTermCarreg>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Missing fields, meaning fewer than three parts, are reported as Falta
                    // Campos.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfTermCarrega
                        , "<infTermCarreg>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    // Any other exception is logged with its message as an unidentified problem.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfTermCarrega
                        , "<infTermCarreg>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
            }
        }
    }
}
