/*
 * Behaves exactly like NFeUtilExecuteVehicle. The grupo opening tag passed to the constructor
 * chooses which element wraps placa, UF and RNTC.
 */
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeTranspReboqueCommand : NFeUtilExecuteVehicle
	{
            public NFeTranspReboqueCommand(string data, string grupo): base(data, grupo)
            {
                     
            }
	}
}
