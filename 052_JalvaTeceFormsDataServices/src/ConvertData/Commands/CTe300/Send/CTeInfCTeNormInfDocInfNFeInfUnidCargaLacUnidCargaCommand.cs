/*
 * Adds nothing to CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand beyond a
 * constructor that forwards its data string.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        { }
    }
}
