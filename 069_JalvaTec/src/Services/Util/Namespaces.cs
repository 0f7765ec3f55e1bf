// Namespaces the service sources import (usings) that hold no type in this part or the parts it references.
// Declared empty here so the usings resolve, as 052 and 083 do; any type really needed from them is written
// where its callers look for it.
namespace JalvaTec.eForms.DataServices.Base { }
namespace JalvaTec.eForms.VO.Light { }
namespace PowerBI { }
namespace JalvaTec.eForms.gov.MT { }
namespace JalvaTec.eForms.Protheus.Service { }
