/*
 * Appends </infModal> and ignores Data. It closes the element started by MDFeInfModalHeaderCommand
 * and has to come after all of that element's modal content.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		public MDFeInfModalFooterCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
			sb.Append("</infModal>");
		}
	}
}
