/*
 * Marks a value present only when it isn't null, so null gives None.
 */
namespace JallaTec.Infra.Structs
{
    public static class Option
    {
        public static Option<T> Of<T>(T value)
        {
            return new Option<T>(value, value != null);
        }
    }
}
