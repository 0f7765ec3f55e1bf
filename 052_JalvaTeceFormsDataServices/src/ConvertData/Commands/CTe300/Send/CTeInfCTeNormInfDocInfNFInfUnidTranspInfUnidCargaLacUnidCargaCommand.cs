/*
 * Inherits everything from CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand,
 * declaring only a constructor that hands the data string to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        { }
    }
}
