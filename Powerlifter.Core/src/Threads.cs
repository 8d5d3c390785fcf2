using System;
using System.Threading;

namespace Powerlifter
{
    /// <summary>
    ///   Gathers methods related to thread processing and synchronization.
    /// </summary>
    public static class Threads
    {
        private static string PrepareSlotName(string baseName)
        {
            return Thread.CurrentThread.ManagedThreadId.ToString() + "-" + baseName;
        }

        
        /// <summary>
        ///   Returns a value stored in thread local space.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object GetLocalValue(string name)
        {
            if (Strings.IsEmpty(name))
                throw new ArgumentNullException("name");

            name = PrepareSlotName(name);

            LocalDataStoreSlot slot = Thread.GetNamedDataSlot(name);

            if (slot == null)
                return null;

            return Thread.GetData(slot);
        }


        /// <summary>
        ///   Stores a value in the local space of the current thread.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="AValue"></param>
        public static void SetLocalValue(string name, object AValue)
        {
            if (Strings.IsEmpty(name))
                throw new ArgumentNullException("name");

            name = PrepareSlotName(name);

            LocalDataStoreSlot slot = Thread.GetNamedDataSlot(name);

            if (slot == null)
            {
                if (AValue == null)
                    return;

                slot = Thread.AllocateNamedDataSlot(name);
            }

            Thread.SetData(slot, AValue);
        }


        /// <summary>
        ///   Free a value from the local space of the current thread
        /// </summary>
        /// <param name="name"></param>
        public static void FreeValueSlot(string name)
        {
            if (Strings.IsEmpty(name))
                throw new ArgumentNullException("name");

            name = PrepareSlotName(name);

            LocalDataStoreSlot slot = Thread.GetNamedDataSlot(name);

            if (slot == null)
                return;

            Thread.FreeNamedDataSlot(name);
        }


        /// <summary>
        ///   Indicates whether the specified thread is running.
        /// </summary>
        /// <returns></returns>
        public static bool IsThreadActive()
        {
            return IsThreadActive(Thread.CurrentThread);
        }


        /// <summary>
        ///   Indicates whether the specified thread is running.
        /// </summary>
        /// <param name="thread"></param>
        /// <returns></returns>
        public static bool IsThreadActive(this Thread thread)
        {
            return (thread != null &&
                thread.IsAlive &&
                (thread.ThreadState & ThreadState.AbortRequested) != ThreadState.AbortRequested &&
                (thread.ThreadState & ThreadState.Aborted) != ThreadState.Aborted &&
                (thread.ThreadState & ThreadState.StopRequested) != ThreadState.StopRequested &&
                (thread.ThreadState & ThreadState.Stopped) != ThreadState.Stopped);
        }


        /// <summary>
        ///   Indicates whether the specified thread is being aborted.
        /// </summary>
        /// <returns></returns>
        public static bool IsThreadAborting()
        {
            return IsThreadAborting(Thread.CurrentThread);
        }


        /// <summary>
        ///   Indicates whether the specified thread is being aborted.
        /// </summary>
        /// <param name="thread"></param>
        /// <returns></returns>
        public static bool IsThreadAborting(Thread thread)
        {
            return (thread != null && ((thread.ThreadState & ThreadState.AbortRequested) == ThreadState.AbortRequested 
                || (thread.ThreadState & ThreadState.StopRequested) == ThreadState.StopRequested));
        }
    }
}
