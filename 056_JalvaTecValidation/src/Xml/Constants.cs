/*
 * Defines internal enums that sort types into none, simple or complex, and nodes into attributes
 * or elements.
 */
using System;

namespace JalvaTec.Validation.Xml
{
    internal enum TypeKind
    {
       /// <summary>
       /// None is the zero value, so an unset TypeKind defaults to it.
       /// </summary>
       None,
       Simple,
       Complex
    }

    internal enum ElementKind
    {
        Attribute,
        Element
    }
}
