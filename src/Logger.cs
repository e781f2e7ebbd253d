using System;
using System.IO;

namespace QBSearchUI
{
    /// <summary>
    /// Logs the errors. 
    /// </summary>
    static class Logger
    {
        
        // FileName: QBSearchError.txt
        // Note: This file is created in the user's temp folder
        static string tempFile = Path.GetTempPath() + @"\QBSearchError.txt";

        /// <summary>
        /// Because this is a const false, both Log overloads return at once; nothing is written
        /// until this is changed and the code rebuilt.
        /// </summary>
        const bool m_logEnabled = false;
        
        /// <summary>
        /// The static Log() method that writes into the log file. Note that this method is not thread-safe and hence
        /// should not be used in a multi-threaded scenario
        /// </summary>
        /// <param name="ex">Exception object containing the exception details that occurred</param>
        internal static void Log(Exception ex)
        {
            if (!m_logEnabled)
            {
                return;
            }
            else
            {
                // The file is opened outside the try, so an error while opening reaches the caller
                // instead of being swallowed.
                FileStream fs = File.Open(Logger.tempFile, FileMode.OpenOrCreate);
                StreamWriter writer = null;
            
                try
                {
                    writer = new StreamWriter(fs);

                    writer.WriteLine(Environment.NewLine);
            
                    writer.WriteLine("Exception Details - \n" + ex);
                    writer.WriteLine(Environment.NewLine);
                    writer.WriteLine(Environment.NewLine);
            
                    // Closing the writer also closes the FileStream underneath it.
                    writer.Close();
                }
                catch
                {
                }
            }
        }
       
        /// <summary>
        /// The static Log() method that writes into the log file. Note that this method is not thread-safe and hence
        /// should not be used in a multi-threaded scenario
        /// </summary>
        /// <param name="msg">Message to be logged</param>
        internal static void Log(string msg)
        {
            if (!m_logEnabled)
            {
                return;
            }
            else
            {
                FileStream fs = File.Open(Logger.tempFile, FileMode.OpenOrCreate);
                StreamWriter writer = null;

                try
                {
                    writer = new StreamWriter(fs);

                    writer.WriteLine(Environment.NewLine);

                    writer.WriteLine("Return String " + msg);
                    writer.WriteLine(Environment.NewLine);
                    writer.WriteLine(Environment.NewLine);

                    writer.Close();
                }
                catch
                {
                }
            }
            
        }
    }
}
