/*
 * Inherits all behaviour from the InfUnidTransp header command; its constructor just passes data
 * to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspHeaderCommand(string data)
            : base(data)
        {
            
        }
    }
}
