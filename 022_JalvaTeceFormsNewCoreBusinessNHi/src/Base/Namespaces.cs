// Namespace a DAO names in a using but no type lives in.
namespace JalvaTec.eForms.New.Core.Business.Model.VO.GeneralFilter { }
