/*
 * Inherits all behavior from CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand; its constructor
 * only forwards data to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspLacUnidTranspCommand : CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspLacUnidTranspCommand(string data)
            : base(data)
        { }
    }
}
