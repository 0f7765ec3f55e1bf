/*
 * Inherits all behaviour from the InfUnidTransp footer command; the constructor only passes data
 * on.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspFooterCommand : CTeInfCTeNormInfDocInfUnidTranspFooterCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspFooterCommand(string data)
            : base(data)
        {
            
        }
    }
}
