using System;
using System.Collections.Generic;

namespace Base
{
    /// <summary>
    /// Keeps the exceptions the engine catches, when storing is on, for ExceptionInfosScreen.
    /// </summary>
    public static class ExceptionHandler
    {
        private static List<string> ms_exceptionInfos = new List<string>();

        public static bool StoreExceptionInfos { get; set; }

        public static List<string> ExceptionInfos
        {
            get { return ms_exceptionInfos; }
        }

        /// <summary>
        /// Records the exception only when StoreExceptionInfos is on.
        /// </summary>
        public static void Record(Exception a_exception)
        {
            if (StoreExceptionInfos)
            {
                ms_exceptionInfos.Add(a_exception.GetType().Name + ": " + a_exception.Message);
            }
        }
    }
}
