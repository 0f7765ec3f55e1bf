/*
 * Inherits all behavior from CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand, adding
 * only a constructor that forwards data.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidCargaFooterCommand(string data)
            : base(data)
        { }
    }
}
