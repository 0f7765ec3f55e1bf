/*
 * Appends only </ferroEnv>, closing the element that CTeInfCTeNormFerrovFerroEnvHeaderCommand
 * opens and leaves open. The Data given to the constructor is not read, so this step does no
 * column parsing that could fail.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormFerrovFerroEnvFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormFerrovFerroEnvFooterCommand(string data) : base(data)
        {
        }
        
        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            sb.Append("</ferroEnv>");
        }
    }
}
