/*
 * Only passes data to its base constructor, so Execute behaves exactly like the InfUnidTransp
 * unit-cargo header command it extends.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFInfUnidCargaHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFInfUnidCargaHeaderCommand(string data)
            : base(data)
        {

        }
    }
}
