/*
 * Two callback contracts: progress steps alone, or progress plus log text and a settable Stop
 * flag.
 */
namespace JalvaTec.Util
{
    public interface IProgressBarAndLogObserver
    {
        void IncrementProgressBarValue();
        void AppendLog(string logMsg);
        bool Stop { get; set; }
    }

    public interface IProgressBarObserver
    {
        void IncrementProgressBarValue();
    }
}
