/*
 * Only forwards data to its base, so its output matches the InfUnidTransp LacUnidCarga command.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        {

        }
    }
}
