// Stand-in for Unity 2's Microsoft.Practices.ObjectBuilder2.EnumerableExtensions: ForEach over any sequence.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder2
{
    public static class EnumerableExtensions
    {
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            if (sequence == null) throw new ArgumentNullException("sequence");
            if (action == null) throw new ArgumentNullException("action");
            foreach (var item in sequence)
                action(item);
        }
    }
}
