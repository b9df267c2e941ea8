using System.IO;
using System.Reflection;

namespace LorriLix
{
    static class AboutDlg
    {
        /// <summary>
        /// The program assembly's title, else its file name; the screens keep their settings under it.
        /// </summary>
        public static string AssemblyTitle
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0 && ((AssemblyTitleAttribute)attributes[0]).Title != "")
                    return ((AssemblyTitleAttribute)attributes[0]).Title;
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
            }
        }
    }
}
