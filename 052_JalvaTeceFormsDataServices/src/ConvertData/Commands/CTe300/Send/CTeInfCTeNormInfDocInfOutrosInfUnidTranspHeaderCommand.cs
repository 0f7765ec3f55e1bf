/*
 * Same output as CTeInfCTeNormInfDocInfUnidTranspHeaderCommand; the class declares nothing but a
 * pass-through constructor.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspHeaderCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspHeaderCommand(string data)
            : base(data)
        { }
    }
}
