/*
 * Inherits all behavior from CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand; its
 * constructor only forwards data to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidCargaFooterCommand(string data)
            : base(data)
        { }
    }
}
