/*
 * Adds nothing beyond its constructor, so it writes what the InfUnidTransp unit-cargo header
 * command writes.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaHeaderCommand(string data)
            : base(data)
        {

        }
    }
}
