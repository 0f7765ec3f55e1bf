/*
 * Handles the infModal header by splitting the whole of Data and passing the versaoModal value at
 * position 1 to AddAttributes. A missing field or any other failure is recorded with
 * Engine.CreateError.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		private static readonly int versaoModal = 1;

		public MDFeInfModalHeaderCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
            // Unlike the other commands, this splits all of Data rather than just its first line.
            var parts = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // No literal tag is appended here. The element name and attribute are handed to
                // AddAttributes, and MDFeInfModalFooterCommand appends </infModal>.
                this.AddAttributes("infModal", "versaoModal", parts[versaoModal], sb, ManifestoInfModal);
			}
			catch (IndexOutOfRangeException e)
			{
				Engine.CreateError(new TransformError(this.NumberLine
					, ManifestoInfModal
					, "<infModal>"
                    , ""
					, "Falta Campos"
					, e.Message));
			}
			catch (Exception e)
			{
				Engine.CreateError(new TransformError(this.NumberLine
					, ManifestoInfModal
					, "<infModal>"
					, ""
					, "Problema não identificado"
					, e.Message));
			}
		}
	}
}
