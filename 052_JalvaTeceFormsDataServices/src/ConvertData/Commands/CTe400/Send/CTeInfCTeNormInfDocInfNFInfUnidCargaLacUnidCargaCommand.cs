/*
 * A subclass with only a constructor, so its output is identical to that of the InfUnidTransp
 * LacUnidCarga command it derives from.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        {
            
        }
    }
}
