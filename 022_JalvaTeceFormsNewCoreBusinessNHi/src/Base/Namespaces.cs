// Namespaces the DAOs name in a using but no type lives in (VO.LogDocument until its value objects come in).
namespace JalvaTec.eForms.New.Core.Business.Model.VO.GeneralFilter { }
namespace JalvaTec.eForms.New.Core.Business.Filter.Filter { }
namespace JalvaTec.eForms.New.Core.Business.Model.Filter.Filter { }
namespace JalvaTec.eForms.New.Core.LogGeneric { }
namespace JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument { }
