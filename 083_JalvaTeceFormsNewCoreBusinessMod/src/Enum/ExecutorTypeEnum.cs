/*
 * Two executor kinds: Job is 0 and the default, and Event is 1.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    public enum ExecutorTypeEnum {
        Job,
        Event,
    }
}
