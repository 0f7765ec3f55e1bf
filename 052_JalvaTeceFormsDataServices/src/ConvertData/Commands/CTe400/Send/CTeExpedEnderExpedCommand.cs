/*
 * Adds nothing to CTeUtilExecuteAddress: the record and the grupo tag go straight to its
 * constructor, and all behaviour comes from the base class.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeExpedEnderExpedCommand : CTeUtilExecuteAddress
    {
        public CTeExpedEnderExpedCommand(string data, string grupo) : base(data, grupo) { }
    }
}
