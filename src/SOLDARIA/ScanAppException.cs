using System;

namespace SOLDARIA
{
    /// <summary>
    /// Raised for conditions the user is told about, such as the page cap of a window.
    /// </summary>
    public class ScanAppException : Exception
    {
        public ScanAppException(string message) : base(message)
        {
        }
    }
}
