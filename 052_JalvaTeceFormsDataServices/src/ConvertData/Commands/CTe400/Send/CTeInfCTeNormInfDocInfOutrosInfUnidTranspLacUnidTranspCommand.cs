/*
 * Forwards data to the InfUnidTransp LacUnidTransp command and takes all of its behaviour
 * unchanged.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspLacUnidTranspCommand : CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspLacUnidTranspCommand(string data)
            : base(data)
        {

        }
    }
}
