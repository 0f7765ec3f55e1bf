/*
 * Writes field 1 of the split input line as an optional infAdProd element. It passes the array and
 * the index to AddOptionalTag, so that helper decides what happens when the field is missing.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Det
{
	public class NfeInfAdProdCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		private static readonly int infAdProd = 1;
			public NfeInfAdProdCommand(string data):base(data)
			{

			}

			public void Execute(StringBuilder sb)
			{
				var c = Data.Split(AbstractTransformToXml.Separator);
				AddOptionalTag("infAdProd", c, infAdProd, sb);
			}

	}
}
