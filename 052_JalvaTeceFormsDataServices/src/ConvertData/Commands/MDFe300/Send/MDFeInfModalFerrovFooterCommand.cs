/*
 * Appends the closing </ferrov> tag and ignores Data. It has to run after
 * MDFeInfModalFerrovHeaderCommand and after every element that belongs inside ferrov.
 */
using System;
using System.Text;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
	public class MDFeInfModalFerrovFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
	{
		public MDFeInfModalFerrovFooterCommand(String data)
			: base(data)
		{

		}

		public void Execute(StringBuilder sb)
		{
			sb.Append("</ferrov>");
		}
	}
}
