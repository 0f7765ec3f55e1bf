/*
 * Inherits all behaviour from the InfUnidTransp footer command and only forwards data to its
 * constructor.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class  CTeInfCTeNormInfDocInfNFInfUnidTranspFooterCommand : CTeInfCTeNormInfDocInfUnidTranspFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspFooterCommand(string data)
            : base(data)
        {
            
        }
    }
}
