/*
 * Behaves exactly like CTeInfCTeNormInfDocInfUnidTranspFooterCommand; only a pass-through
 * constructor is declared here.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspFooterCommand : CTeInfCTeNormInfDocInfUnidTranspFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspFooterCommand(string data)
            : base(data)
        { }
    }
}
