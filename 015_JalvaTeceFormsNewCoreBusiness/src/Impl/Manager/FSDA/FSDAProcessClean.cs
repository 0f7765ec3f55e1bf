using System.Collections.Concurrent;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA
{
    /// <summary>
    /// Links the events of a batch (IdentifyList ids) to the log document a voiding/replacing CTe updates,
    /// so the cleaning of those FSDA processes can find the document they belong to.
    /// </summary>
    public class FSDAProcessClean
    {
        private static readonly FSDAProcessClean _instance = new FSDAProcessClean();
        private readonly ConcurrentDictionary<string, long> _relatedEventIds = new ConcurrentDictionary<string, long>();

        public static FSDAProcessClean Instance
        {
            get { return _instance; }
        }

        public void AddRelatedEventId(string eventId, long logDocId)
        {
            _relatedEventIds[eventId] = logDocId;
        }

    }
}
