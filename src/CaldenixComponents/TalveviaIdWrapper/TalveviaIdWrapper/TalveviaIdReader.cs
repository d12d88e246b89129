/*
 * Runs a file conversion in a native library and reports its progress to the console. The managed
 * ConvertInDesignFile copies the input path, output path and tracking id into unmanaged memory. It
 * registers the two static console-printing methods as progress callbacks with the native library,
 * then calls the native conversion and returns its integer status. Any exception along this path
 * becomes status -999.
 */
using System;
using System.Runtime.InteropServices;


namespace CydaRex
{
    public class TalveviaIdReader
    {
        /// <summary>
        /// Passes the two delegates and the tracking-id pointer to the native library; the managed
        /// conversion calls this before each native conversion.
        /// </summary>
        [DllImport("TalveviaDLLWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetProgressCallbacks([MarshalAs(UnmanagedType.FunctionPtr)] ProgressPercentCompleteCallback percentCompletePtr, [MarshalAs(UnmanagedType.FunctionPtr)] ProgressMessageCallback statusMessagePtr, IntPtr theId);

        [DllImport("TalveviaDLLWrapper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ConvertInDesignFile(IntPtr inputPathFile, IntPtr outputPath);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void ProgressPercentCompleteCallback(int percentCompleteValue, string fileTrackingId);
        public delegate void ProgressMessageCallback(string conversionStatusMessage, string fileTrackingId);
        public static void PercentCompleteCallbacks(int value, string fileTrackingId)
        {
            Console.WriteLine("Percentage Complete = {0}", value);
        }
        public static void StatusMessageCompleteCallbacks(string message, string fileTrackingId)
        {
            Console.WriteLine(message);
        }

        public void setProgressCallbacks(int value)
        {
            Console.WriteLine("Percentage Complete = {0}", value);
        }
        public int ConvertInDesignFile(string inputDirectoryFile, string outputDirectory, string fileTrackingId)
        {
            int status = -1000;
            try
            {


                // The native entry points take raw pointers, so each string is copied into
                // unmanaged memory as ANSI text.
                IntPtr inputFilePtr = Marshal.StringToHGlobalAnsi(inputDirectoryFile);
                IntPtr outputFilePtr = Marshal.StringToHGlobalAnsi(outputDirectory);
                IntPtr id = Marshal.StringToHGlobalAnsi(fileTrackingId);

                ProgressPercentCompleteCallback percentCallback = PercentCompleteCallbacks;
                ProgressMessageCallback messageCallback = StatusMessageCompleteCallbacks;

                SetProgressCallbacks(percentCallback, messageCallback, id);
                status = ConvertInDesignFile(inputFilePtr, outputFilePtr);
                // Keeps both delegates reachable until the native conversion returns, so they are
                // not collected while native code may still call them.
                GC.KeepAlive(percentCallback);
                GC.KeepAlive(messageCallback);
            }
            catch(Exception)
            {
                // Failures such as a missing DLL or a marshalling error surface as -999 instead of
                // an exception.
                status = -999;
            }     
        
            return status;
        }

    }
}
