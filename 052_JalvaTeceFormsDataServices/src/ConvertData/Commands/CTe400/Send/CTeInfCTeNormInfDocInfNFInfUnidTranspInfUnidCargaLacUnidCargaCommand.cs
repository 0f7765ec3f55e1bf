/*
 * Only a constructor that forwards data, so its output is the same as the InfUnidTransp
 * LacUnidCarga command it extends.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        {
            
        }
    }
}
