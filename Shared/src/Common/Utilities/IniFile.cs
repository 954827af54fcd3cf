/*
 * Reads and writes single values in an INI file through the Windows profile string functions in
 * kernel32, using the path given at construction.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Shared.Common.Utilities
{
    public class IniFile
    {
        #region Public Fields

        /// <summary>
        /// Public and mutable, so each call uses whatever path the field holds at that moment. For
        /// a name without a full path, Windows looks in the Windows directory.
        /// </summary>
        public string path;

        #endregion

        #region Public Methods and Operators

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            StringBuilder retVal,
            int size,
            string filePath );


        public IniFile(string INIPath)
        {
            this.path = INIPath;
        }

        /// <summary>
        /// The returned status is not checked, so callers get no sign of a failed write.
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// Reads into a 255-character buffer, so longer values come back cut short. A missing
        /// section or key yields the empty default.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }


        #endregion
    }
}
