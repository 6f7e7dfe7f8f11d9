/*
 * Declares logging for exceptions, anomalies and analytics. Optional parameters marked with Caller
 * attributes are filled in by the compiler with the calling member, file path and line number.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ELDANOR.Data.Api.Interfaces
{
    public interface ILogger
    {
        void LogException(Exception ex, 
            IDictionary<string, string> messages = null,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string filePath = null,
            [CallerLineNumber] int lineNumber = 0);


        void LogAnomaly(IDictionary<string, string> content, 
            [CallerFilePath] string filePath = null,
            [CallerMemberName] string memberName = null);


        /// <summary>
        /// The caller must pass memberName explicitly here.
        /// </summary>
        void LogAnalytic(string memberName, IDictionary<string, string> content);
    }
}
