/*
 * Writes an infTermDescarreg element holding cTermDescarreg and xTermDescarreg, read from
 * positions 1 and 2 of the first separated line in Data, onto the shared StringBuilder. It follows
 * the same pattern as the other aquav commands: open the tag, add the required children with
 * AddTag, then close it. Errors are routed to Engine.CreateError with the source line number, not
 * thrown.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalAquavInfTermDescarregCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		/// <summary>
		/// Fixed column positions. The record must have at least three separated fields or the
		/// index lookup fails.
		/// </summary>
		private static readonly int cTermDescarreg = 1;
		private static readonly int xTermDescarreg = 2;

		public MDFeInfModalAquavInfTermDescarregCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                // The split happens outside the try, so only the tag-writing steps are covered by
                // the error handlers below.
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    sb.Append("<infTermDescarreg>");

                    // Both children are required tags and are written in this order, code first
                    // and then name.
                    this.AddTag("cTermDescarreg", parts[cTermDescarreg], sb, ManifestoInfModalAquavInfTermDescarrega, "<infTermDescarreg>");
                    this.AddTag("xTermDescarreg", parts[xTermDescarreg], sb, ManifestoInfModalAquavInfTermDescarrega, "<infTermDescarreg>");

                    sb.Append("</infTermDescarreg>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // An IndexOutOfRangeException here means the line was too short and is logged
                    // as Falta Campos.
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfTermDescarrega
                        , "<infTermDescarreg>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalAquavInfTermDescarrega
                        , "<infTermDescarreg>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
            }
        }
    }
}
