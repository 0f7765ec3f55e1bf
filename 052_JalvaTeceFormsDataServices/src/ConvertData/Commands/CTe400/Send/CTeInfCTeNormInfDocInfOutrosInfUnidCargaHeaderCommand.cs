/*
 * Only forwards data to its base, so it writes what the InfUnidTransp unit-cargo header command
 * writes.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidCargaHeaderCommand(string data)
            : base(data)
        {

        }
    }
}
