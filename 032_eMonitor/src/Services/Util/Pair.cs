namespace eMonitor.Services.Util
{
    /// <summary>
    /// Two values answered together as JSON (a status and its message).
    /// </summary>
    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public TFirst First { get; set; }

        public TSecond Second { get; set; }
    }
}
