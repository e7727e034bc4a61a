using System.Diagnostics;

namespace VELDANIA {
    public static class LogUtility {
        /// <summary>
        /// The name of the method skipFrames calls up the stack (1 = the caller).
        /// </summary>
        public static string GetMethodName( int skipFrames ) {
            var method = new StackFrame( skipFrames ).GetMethod();
            return null == method ? string.Empty : method.Name;
        }
    }
}
