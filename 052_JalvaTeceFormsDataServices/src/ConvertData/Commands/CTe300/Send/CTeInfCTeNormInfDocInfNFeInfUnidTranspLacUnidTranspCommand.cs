/*
 * Same output as CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand; only a constructor
 * forwarding data is declared here.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspLacUnidTranspCommand : CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspLacUnidTranspCommand(string data)
            : base(data)
        { }
    }
}
