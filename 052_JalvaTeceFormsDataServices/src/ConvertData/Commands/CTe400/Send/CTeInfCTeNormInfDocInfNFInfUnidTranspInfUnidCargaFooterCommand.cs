/*
 * Adds nothing beyond passing data to its base constructor, so it emits what the InfUnidTransp
 * unit-cargo footer command emits.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaFooterCommand(string data)
            : base(data)
        {
            
        }
    }
}
