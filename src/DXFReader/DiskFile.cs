/*
 * Reads a text file as code/value pairs: each Next call consumes two lines, an integer code then
 * its text value, counts them in ReadLine, and returns null once the stream is exhausted.
 */
using System;




using System.IO;



namespace DXFReader

{
    public class DiskFile : ILoader, IDisposable

    {

        protected StreamReader FStream;

        protected int ReadLine;

        public DiskFile(string fileName)

        {
	        if(FStream == null)
	        {
		        FStream = new StreamReader(fileName);
	        }
        } 
        
        public Property Next()

        {

            if (FStream.Peek() >= 0)

            {

                // A non-integer code line throws FormatException.
                Property p = new Property() { Code = Convert.ToInt32(FStream.ReadLine()), Value = FStream.ReadLine() };

                ReadLine += 2;

                return p;

            }

            return null;

        }       

        #region IDisposable 成员

       

        public void Dispose()

        {
	        if(FStream != null)
		        FStream.Close();
        }
        #endregion
    }

}
