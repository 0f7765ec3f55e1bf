/*
 * Passes its data line and group name to NFeUtilExecuteLocal, which does all the work.
 */
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeRetiradaCommand : NFeUtilExecuteLocal
    {

        public NFeRetiradaCommand(String data, String grupo) : base(data, grupo) { }

    }
}
