/*
 * Appends <rodo> without reading Data. MDFeInfModalRodoFooterCommand appends the matching closing
 * tag afterwards.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalRodoHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		public MDFeInfModalRodoHeaderCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
			sb.Append("<rodo>");
		}
	}
}
