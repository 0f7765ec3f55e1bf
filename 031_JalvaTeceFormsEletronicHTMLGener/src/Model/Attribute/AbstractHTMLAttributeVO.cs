/*
 * Base HTML attribute model carrying the name that HTMLTagVO writes out.
 */
using System;

namespace JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model.Attribute
{
    public class AbstractHTMLAttributeVO
    {
        public string Name { get; set; }
       
    }
}
