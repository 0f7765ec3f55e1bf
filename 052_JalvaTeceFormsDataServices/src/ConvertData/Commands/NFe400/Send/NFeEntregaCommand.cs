/*
 * Declares a command that takes a record and a group name and passes both to NFeUtilExecuteLocal,
 * from which it inherits all of its behavior.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeEntregaCommand : NFeUtilExecuteLocal
    {
        #region  constructor
        public NFeEntregaCommand(string data, string grupo) : base(data, grupo)
        {
        }
        #endregion
        
    }
}
