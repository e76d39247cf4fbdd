/*
 * Wraps the Win32 profile-string functions to read, write and remove entries in a single INI file.
 * The path is held per instance, can be changed at any time, and is passed on every call. The
 * class keeps none of the file's content between calls.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace pbl_bizLibEcm_blb.classes.documents.files
{
    public class IniFile
    {
        private string iniFilePath_;

        #region PrivateMethods

        /// <summary>
        /// DllImport gives no CharSet here, so strings are marshalled as ANSI and the ANSI entry
        /// points of these kernel32 functions are called.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string value0, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string Default, System.Text.StringBuilder retVal, int size0, string filePath);
        #endregion

        #region PublicMethods

        /// <summary>
        /// Constructor :
        /// Constructor initialise la variable filePath
        /// </summary>
        /// <param name="aFilePath"></param>
        public IniFile(string aFilePath)
		{
            this.iniFilePath_ = aFilePath; 
		}

        /// <summary>
        /// FilePath :
        /// Read / Write , permet de récuperer ou de d'initialiser le chemin du fichier INI
        /// </summary>
        public String FilePath { get { return this.iniFilePath_; } set { this.iniFilePath_ = value; } }

        /// <summary>
		/// Write :
		/// Méthode qui écrit une valeur dans le fichier INI à partir d'une section, une clé et sa valeur.
		/// </summary>
		/// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Write(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, this.iniFilePath_);
        }
		/// <summary>
		/// Read :
		/// Méthode qui retourne la valeur d'une clé passée en argument à partir d'une section donnée.
		/// </summary>
		/// <param name="section"></param>
		/// <param name="key"></param>
		/// <returns></returns>
        public string Read(string section, string key)
        {
            // The buffer holds 256 characters, and longer values come back cut to fit. A missing
            // key or section returns the empty default passed below.
            var bs = new StringBuilder(1 << 8);
            var ret = GetPrivateProfileString(section, key, "", bs, 1 << 8, this.iniFilePath_);
            return bs.ToString();
        }
        /// <summary>
        /// RemoveSection :
        /// Méthode qui supprime une section du fichier INI passé en paramètre.
        /// </summary>
        /// <param name="section"></param>
        public void RemoveSection(string section)
        {
            // A null key tells WritePrivateProfileString to delete the whole section together with
            // all its keys.
            WritePrivateProfileString(section, null, null, this.iniFilePath_);
        }
		#endregion
    }
}
