/*
 * Same output as CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand; nothing is declared
 * beyond a constructor forwarding data.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaFooterCommand(string data)
            : base(data)
        { }
    }
}
