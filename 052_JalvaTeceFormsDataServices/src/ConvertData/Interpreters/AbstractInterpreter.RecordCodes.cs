/*
 * Holds the TXT record codes as protected string constants on the shared interpreter base, so
 * derived interpreters can name a record by its code. Each constant's value is exactly the five
 * digits after its underscore; for example, _18100 is "18100". Because they are const, the values
 * are fixed at compile time and copied into any code that uses them, so code in another assembly
 * must be rebuilt to see a changed value.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters
{
    /// <summary>
    /// Record codes of the TXT layout, as the interpreters name them (_NNNNN is record "NNNNN").
    /// </summary>
    public abstract partial class AbstractInterpreter
    {
        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot start with a digit. A
        /// new code should keep this pattern (name equals underscore plus value) and the ascending
        /// order of the list.
        /// </summary>
        protected const string _10000 = "10000";
        protected const string _15000 = "15000";
        protected const string _15110 = "15110";
        protected const string _15200 = "15200";
        protected const string _15210 = "15210";
        protected const string _15212 = "15212";
        protected const string _15214 = "15214";
        protected const string _15216 = "15216";
        protected const string _15218 = "15218";
        protected const string _15220 = "15220";
        protected const string _15222 = "15222";
        protected const string _15240 = "15240";
        protected const string _15242 = "15242";
        protected const string _15244 = "15244";
        protected const string _15246 = "15246";
        protected const string _15248 = "15248";
        protected const string _15250 = "15250";
        protected const string _15252 = "15252";
        protected const string _15270 = "15270";
        protected const string _15272 = "15272";
        protected const string _15274 = "15274";
        protected const string _15276 = "15276";
        protected const string _15278 = "15278";
        protected const string _15280 = "15280";
        protected const string _15282 = "15282";
        protected const string _15290 = "15290";
        protected const string _15321 = "15321";
        protected const string _15322 = "15322";
        protected const string _15900 = "15900";
        protected const string _16000 = "16000";
        protected const string _16200 = "16200";
        protected const string _16210 = "16210";
        protected const string _17000 = "17000";
        protected const string _17100 = "17100";
        protected const string _17110 = "17110";
        protected const string _17200 = "17200";
        protected const string _17300 = "17300";
        protected const string _17310 = "17310";
        protected const string _18000 = "18000";
        protected const string _18050 = "18050";
        /// <summary>
        /// The same digits as _18100 and _18110 appear as parent codes in the MDFe interpreters.
        /// There the string is turned into an int with Convert.ToInt32 before it is compared with
        /// the parent node's LineNumber, so "18100" becomes 18100.
        /// </summary>
        protected const string _18100 = "18100";
        protected const string _18110 = "18110";
        protected const string _18120 = "18120";
        protected const string _18123 = "18123";
        protected const string _18126 = "18126";
        protected const string _19000 = "19000";
        protected const string _19100 = "19100";
        protected const string _19110 = "19110";
        protected const string _19111 = "19111";
        protected const string _20000 = "20000";
        protected const string _20500 = "20500";
        protected const string _22000 = "22000";
        protected const string _22050 = "22050";
        protected const string _22100 = "22100";
        protected const string _22200 = "22200";
        protected const string _22300 = "22300";
        protected const string _25500 = "25500";
        protected const string _26000 = "26000";
        protected const string _50000 = "50000";
        protected const string _61000 = "61000";
    }
}
