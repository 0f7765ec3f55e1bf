/*
 * Same output as CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand; nothing is declared beyond
 * a constructor that forwards data to it.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspLacUnidTranspCommand : CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspLacUnidTranspCommand(string data)
            : base(data)
        { }
    }
}
