// Namespaces the value objects name in usings but no type of theirs lives in (yet).
namespace JalvaTec.eForms.New.Core.Model.Template.VO { }
// Named by LogDocumentVO/TechnicalManagerVO; they come with 069 (services), not referenced until it compiles.
namespace JalvaTec.Services.Util { }
namespace JalvaTec.eForms.Services.Business.Processor.Core { }
