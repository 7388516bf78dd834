using System;

namespace A
{
    internal static class GlobalModule
    {
        /// <summary>
        /// The managed id of the calling thread, as the log lines show it.
        /// </summary>
        internal static int CurrentThreadId => Environment.CurrentManagedThreadId;
    }
}
