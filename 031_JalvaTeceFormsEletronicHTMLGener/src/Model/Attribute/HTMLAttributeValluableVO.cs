/*
 * Name-value attribute whose Value HTMLTagVO HTML-encodes inside double quotes.
 */
using System;

namespace JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model.Attribute
{
    public class HTMLAttributeValluableVO:AbstractHTMLAttributeVO
    {
        public string Value { get; set; }
    }
}
