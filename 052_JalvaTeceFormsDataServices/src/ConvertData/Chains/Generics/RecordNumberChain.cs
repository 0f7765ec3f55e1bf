using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Declara class RecordNumberChain
    /// </summary>
    public class RecordNumberChain : AbstractVerifyChain, IVerifyChain
    {
        #region Constructors

        /// <summary>
        /// Constructor with common attributes of chain
        /// </summary>
        /// <param name="chain">Next chain in a static chain array</param>
        public RecordNumberChain(IVerifyChain chain) : base(chain, string.Empty, string.Empty, string.Empty, false)
        {
        }

        #endregion

        #region interface

        /// <summary>
        /// Execute of count line segment
        /// </summary>
        /// <param name="line">Txt line divided in its parts</param>
        /// <param name="command">Parameters required to validate segments in their given specific chain</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // Only forwards the line. The id, group and tag are empty, so this link never reports
            // an error of its own.
            ExecuteNextChain(line, command);
        }

        #endregion
    }
}
