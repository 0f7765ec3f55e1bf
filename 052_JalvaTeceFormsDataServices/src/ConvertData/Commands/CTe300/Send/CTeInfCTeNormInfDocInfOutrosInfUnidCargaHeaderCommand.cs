/*
 * Inherits all behavior from CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand; only a
 * forwarding constructor is added.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidCargaHeaderCommand(string data)
            : base(data)
        { }
    }
}
