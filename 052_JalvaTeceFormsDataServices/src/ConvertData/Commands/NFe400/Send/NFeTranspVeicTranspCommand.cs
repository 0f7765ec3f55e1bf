/*
 * Behaves exactly like NFeUtilExecuteVehicle. The grupo opening tag given to the constructor
 * decides which element wraps the placa, UF and RNTC tags.
 */
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeTranspVeicTranspCommand : NFeUtilExecuteVehicle
	{

            public NFeTranspVeicTranspCommand(string data,string grupo):base(data,grupo)
            {

            }
    }
}
