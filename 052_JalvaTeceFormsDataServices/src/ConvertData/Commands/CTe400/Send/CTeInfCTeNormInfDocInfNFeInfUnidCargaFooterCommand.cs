/*
 * Adds no behaviour of its own; it inherits everything from
 * CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand and only forwards the record data.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
	public class CTeInfCTeNormInfDocInfNFeInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
	{
		public CTeInfCTeNormInfDocInfNFeInfUnidCargaFooterCommand(string data) : base(data) { }		
	}
}
