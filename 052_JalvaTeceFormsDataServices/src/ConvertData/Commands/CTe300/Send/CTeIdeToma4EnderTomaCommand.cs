/*
 * Builds the toma4 address part entirely through CTeUtilExecuteAddress, passing its record data
 * and group name to that base class unchanged.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeIdeToma4EnderTomaCommand : CTeUtilExecuteAddress
    {
        public CTeIdeToma4EnderTomaCommand(string data, string grupo) 
            : base(data, grupo)
        { }
    }
}
