/*
 * Appends the opening <ferrov> tag without reading Data. MDFeInfModalFerrovFooterCommand must
 * later append the matching closing tag.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalFerrovHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		public MDFeInfModalFerrovHeaderCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
			sb.Append("<ferrov>");
		}
	}
}
