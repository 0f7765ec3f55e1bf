/*
 * Inherits all behaviour from the InfUnidTransp header command; the constructor only passes data
 * on.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfNFeInfUnidTranspHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspHeaderCommand
    {
        public CTeInfCTeNormInfDocInfNFeInfUnidTranspHeaderCommand(string data)
            : base(data)
        {

        }
    }
}
