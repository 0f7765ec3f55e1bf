/*
 * A constructor-only subclass whose output is the same as that of the InfUnidTransp LacUnidCarga
 * command.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        {
            
        }
    }
}
