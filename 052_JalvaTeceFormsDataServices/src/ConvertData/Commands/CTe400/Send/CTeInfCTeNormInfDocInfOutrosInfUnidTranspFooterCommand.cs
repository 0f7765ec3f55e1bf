/*
 * Inherits all behaviour from the InfUnidTransp footer command; its constructor just passes data
 * on.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspFooterCommand : CTeInfCTeNormInfDocInfUnidTranspFooterCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspFooterCommand(string data)
            : base(data)
        {

        }
    }
}
