/*
 * Adds nothing to CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand except a
 * constructor that forwards its data string.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        { }
    }
}
