/*
 * Same output as CTeInfCTeNormInfDocInfUnidTranspFooterCommand; the class declares nothing but a
 * pass-through constructor.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspFooterCommand : CTeInfCTeNormInfDocInfUnidTranspFooterCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspFooterCommand(string data)
            : base(data)
        { }
    }
}
