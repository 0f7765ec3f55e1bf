/*
 * Forwards data to the InfUnidTransp LacUnidTransp command and takes all of its behaviour
 * unchanged.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspLacUnidTranspCommand : CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspLacUnidTranspCommand(string data)
            : base(data)
        {

        }
    }
}
