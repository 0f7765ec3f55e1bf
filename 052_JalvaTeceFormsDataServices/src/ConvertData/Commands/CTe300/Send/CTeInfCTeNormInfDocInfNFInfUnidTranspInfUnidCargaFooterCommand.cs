/*
 * Inherits everything from CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand, declaring
 * only a constructor that hands data to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaFooterCommand(string data)
            : base(data)
        { }
    }
}
