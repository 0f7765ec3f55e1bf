/*
 * Inherits all behavior from CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand; only a
 * forwarding constructor is added.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidCargaFooterCommand(string data)
            : base(data)
        { }
    }
}
