/*
 * Same output as CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand; nothing is
 * declared beyond a constructor forwarding the data string.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        { }
    }
}
