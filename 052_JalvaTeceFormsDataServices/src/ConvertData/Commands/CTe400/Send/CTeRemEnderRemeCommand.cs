/*
 * Inherits all behavior from CTeUtilExecuteAddress and passes data and grupo straight to its
 * constructor.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeRemEnderRemeCommand : CTeUtilExecuteAddress
    {
        public CTeRemEnderRemeCommand(string data, string grupo) : base(data, grupo)
        {
        }
    }
}
