/*
 * A constructor-only subclass whose output matches the InfUnidTransp LacUnidCarga command.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        {
            
        }
    }
}
