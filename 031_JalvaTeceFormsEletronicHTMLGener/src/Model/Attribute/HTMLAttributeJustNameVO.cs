/*
 * Valueless attribute, which HTMLTagVO renders as its bare name only.
 */
using System;

namespace JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model.Attribute
{
    public class HTMLAttributeJustNameVO: AbstractHTMLAttributeVO
    {
    }
}
