using System;

namespace JalvaTec.eForms.VO.Formulary
{
    /// <summary>
    /// One register of a form's data: the attribute/value pair of a field, with the formulary it came from.
    /// </summary>
    public class Register
    {
        public String Attribute;

        public String Value;

        public String DataType;

        public Boolean Identify;

        public FormularyVO formulary;

        /// <summary>
        /// Shallow copy: the new Register shares the same FormularyVO reference.
        /// </summary>
        public Register Copy()
        {
            return (Register)MemberwiseClone();
        }
    }
}
