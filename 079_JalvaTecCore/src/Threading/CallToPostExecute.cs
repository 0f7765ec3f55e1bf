/*
 * Flags that choose when post-execute runs, where Always combines both bits into 3.
 */
using System;

namespace JalvaTec.Core.Threading
{
    [Flags]
    public enum CallToPostExecute
    {
        Never = 0x00,
        WhenWorkItemCanceled = 0x01,
        WhenWorkItemNotCanceled = 0x02,
        Always = WhenWorkItemCanceled | WhenWorkItemNotCanceled
    }
}
