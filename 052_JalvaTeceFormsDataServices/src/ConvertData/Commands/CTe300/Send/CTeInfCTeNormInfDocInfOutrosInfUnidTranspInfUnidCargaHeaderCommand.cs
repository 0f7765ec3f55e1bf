/*
 * Same output as CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand; nothing is declared
 * beyond a constructor forwarding data.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaHeaderCommand(string data)
            : base(data)
        { }
    }
}
