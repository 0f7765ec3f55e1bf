/*
 * Reuses CTeInfCTeNormInfDocInfUnidTranspFooterCommand unchanged; the constructor only passes data
 * on to the base class.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspFooterCommand : CTeInfCTeNormInfDocInfUnidTranspFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspFooterCommand(string data)
            : base(data)
        { }
    }
}
