/*
 * Inherits everything from CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand, declaring
 * only a constructor that hands data to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaHeaderCommand(string data)
            : base(data)
        { }
    }
}
