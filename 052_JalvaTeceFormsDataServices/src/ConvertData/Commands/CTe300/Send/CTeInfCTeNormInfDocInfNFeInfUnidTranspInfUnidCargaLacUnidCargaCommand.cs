/*
 * Reuses CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand unchanged, declaring just
 * a constructor that passes the data string to the base.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCargaCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data)
            : base(data)
        { }
    }
}
