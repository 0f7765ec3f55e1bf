using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Declare class
    /// </summary>
    public class RangeVerifyChain : AbstractVerifyChain
    {
        /// <summary>
        /// Minimum
        /// </summary>
        public int Min { get; set; }
        /// <summary>
        /// Maximum
        /// </summary>
        public int Max { get; set; }

        /// <summary>
        /// Constructor with common attributes of chain
        /// </summary>
        /// <param name="next">Next chain in a static chain array</param>
        /// <param name="id">Identification error</param>
        /// <param name="group">Current chain group name</param>
        /// <param name="tag">Current chain tag name</param>
        /// <param name="empty">Can be empty</param>
        /// <param name="min">Minimum</param>
        /// <param name="max">Maximum</param>
        public RangeVerifyChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max) : base(next, id, group, tag, empty)
        {
            // Min and Max are inclusive length bounds on the field text, as read by TagChain and
            // TagValueChain.
            Min = min;
            Max = max;
        }
    }
}
