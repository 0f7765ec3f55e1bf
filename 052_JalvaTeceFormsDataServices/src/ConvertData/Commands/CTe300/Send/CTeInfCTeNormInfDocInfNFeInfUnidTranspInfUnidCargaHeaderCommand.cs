/*
 * Reuses CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand unchanged, declaring just a
 * constructor that passes data to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaHeaderCommand(string data)
            : base(data)
        { }
    }
}
