/*
 * Inherits all behavior from CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand; its
 * constructor only forwards data to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidCargaHeaderCommand(string data)
            : base(data)
        { }
    }
}
