/*
 * Forwards data to the InfUnidTransp LacUnidTransp command and takes all of its behaviour
 * unchanged.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspLacUnidTranspCommand : CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspLacUnidTranspCommand(string data)
            : base(data)
        {

        }
    }
}
