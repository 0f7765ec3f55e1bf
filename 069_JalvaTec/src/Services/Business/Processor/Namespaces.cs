// Namespaces the processors import (usings) that hold no type in this part or the parts it references. Declared
// empty here so the usings resolve, as 052 and 083 do; any type really needed from them is written where its
// callers look for it.
namespace JalvaTec.eForms.DataServices.Util { }
