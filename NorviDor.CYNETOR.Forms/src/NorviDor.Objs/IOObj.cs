using System;
using System.IO;

namespace NorviDor.Objs
{
    public class IOObj
    {
        /// <summary>
        /// The file's text, or "" when it can't be read.
        /// </summary>
        public static string GetFileData(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
