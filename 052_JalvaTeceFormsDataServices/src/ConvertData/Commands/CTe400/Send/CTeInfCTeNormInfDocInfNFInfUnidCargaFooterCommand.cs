/*
 * Adds no behaviour of its own: it forwards data to its base class, so its output is exactly that
 * of the InfUnidTransp unit-cargo footer command.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidCargaFooterCommand(string data)
            : base(data)
        {
            
        }
    }
}
