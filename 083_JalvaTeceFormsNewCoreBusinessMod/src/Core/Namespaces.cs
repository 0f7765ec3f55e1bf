// Namespaces the value objects name in usings but no type of theirs lives in.
namespace JalvaTec.eForms.New.Core.Model.Template.VO { }
