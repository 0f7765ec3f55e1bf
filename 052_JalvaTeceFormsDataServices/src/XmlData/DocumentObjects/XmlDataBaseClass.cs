/*
 * Gives every document object a Clone that returns whatever DeepCopyByExpressionTree produces for
 * it.
 */
using JalvaTec.eForms.DataServices.Extensions;
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects
{
    [Serializable]
    public class XmlDataBaseClass : ICloneable
    {
        public object Clone()
        {
            return this.DeepCopyByExpressionTree();
        }
    }
}
