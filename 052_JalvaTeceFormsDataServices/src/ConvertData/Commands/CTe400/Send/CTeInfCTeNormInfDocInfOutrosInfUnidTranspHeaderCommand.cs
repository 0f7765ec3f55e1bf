/*
 * Inherits all behaviour from the InfUnidTransp header command; its constructor just passes data
 * on.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfOutrosInfUnidTranspHeaderCommand : CTeInfCTeNormInfDocInfUnidTranspHeaderCommand
    {
        public CTeInfCTeNormInfDocInfOutrosInfUnidTranspHeaderCommand(string data)
            : base(data)
        {

        }
    }
}
