/*
 * Empty struct returned in place of a value by adapted actions.
 */
namespace JallaTec.Infra.Structs
{
    public struct Result
    {
        public static Result Successful => new Result();
    }
}
