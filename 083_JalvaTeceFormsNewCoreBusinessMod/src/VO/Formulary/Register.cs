/*
 * Holds one attribute, its value and data type, an Identify flag and the formulary it belongs to.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary
{
    public class Register
    {

        public String Attribute;

        public String Value;

        public String DataType;

        public Boolean Identify;

        public FormularyVO formulary;

        /// <summary>
        /// Copies field by field. The formulary reference is shared, so the original and the copy
        /// point to the same FormularyVO.
        /// </summary>
        public Register Copy()
        {
            Register copy = new Register();
            copy.Attribute = this.Attribute;
            copy.Value = this.Value;
            copy.DataType = this.DataType;
            copy.Identify = this.Identify;
            copy.formulary = this.formulary;
            return copy;
        }
    }
}
