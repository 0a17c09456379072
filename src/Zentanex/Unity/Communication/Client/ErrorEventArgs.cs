/*
 * Event data carrying a single text message that describes an error.
 */
using System;

namespace Zentanex.Unity.Communication.Client
{
    public class ErrorEventArgs:EventArgs
    {
        public string Message
        {
            get;
            set;
        }
    }
}
