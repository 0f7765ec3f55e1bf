/*
 * Appends </rodo> and ignores Data. It must follow MDFeInfModalRodoHeaderCommand and the content
 * placed inside rodo.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalRodoFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		public MDFeInfModalRodoFooterCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
			sb.Append("</rodo>");
		}
	}
}
