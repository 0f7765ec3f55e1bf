/*
 * Reuses CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand unchanged, declaring just a
 * constructor that passes data to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaFooterCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaFooterCommand(string data)
            : base(data)
        { }
    }
}
