/*
 * Adds nothing to CTeUtilExecuteAddress: the record and the grupo tag go straight to its
 * constructor, and all behaviour is inherited.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDestEnderDestCommand : CTeUtilExecuteAddress
    {
        public CTeDestEnderDestCommand(string data, string grupo) : base(data, grupo) { }
    }
}
