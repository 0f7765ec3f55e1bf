/*
 * Behaves exactly like CTeInfCTeNormInfDocInfUnidTranspHeaderCommand; only a pass-through
 * constructor is declared here.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspHeaderCommand(string data)
            : base(data)
        { }
    }
}
