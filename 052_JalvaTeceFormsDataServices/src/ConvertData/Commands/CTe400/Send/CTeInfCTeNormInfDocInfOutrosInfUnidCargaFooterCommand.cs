/*
 * Adds nothing beyond its constructor, so it emits what the InfUnidTransp unit-cargo footer
 * command emits.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidCargaFooterCommand(string data)
            : base(data)
        {
            
        }
    }
}
