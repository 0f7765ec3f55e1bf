/*
 * Reuses CTeInfCTeNormInfDocInfUnidTranspHeaderCommand unchanged; the constructor only passes data
 * on to the base class.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspHeaderCommand(string data)
            : base(data)
        { }
    }
}
