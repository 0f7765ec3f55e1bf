/*
 * Reuses CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand unchanged; the constructor just
 * passes data to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidCargaHeaderCommand(string data)
            : base(data)
        { }
    }
}
