/*
 * Opens the infANTT element and writes an optional RNTRC child from position 1 of the first
 * separated line in Data. It does not close the element; MDFeInfModalRodoInfANTTFooterCommand
 * appends </infANTT>. A missing field or other failure is recorded via Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalRodoInfANTTHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		private static readonly int RNTRC = 1;

		public MDFeInfModalRodoInfANTTHeaderCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            using (StringReader reader = new StringReader(this.Data))
            {
                // The opening tag is appended before the split, so it is present even if RNTRC
                // cannot be read.
                sb.Append("<infANTT>");
                var parts = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // RNTRC goes through AddOptionalTag, which gets no error context. A line with
                    // only one field still lands in the Falta Campos handler.
                    this.AddOptionalTag("RNTRC", parts[RNTRC], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalRodoInfANTT
                        , "<infANTT>"
                        , ""
                        , "Falta Campos"
                        , e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(this.NumberLine
                        , ManifestoInfModalRodoInfANTT
                        , "<infANTT>"
                        , ""
                        , "Problema não identificado"
                        , e.Message));
                }
            }
        }
    }
}
