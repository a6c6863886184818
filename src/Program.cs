/*
 * Registers the FAD event log source in the Application log, using a DLL in the same folder as the
 * running executable for message and category text. It does this only when the current Windows
 * identity is in the Administrators role; otherwise it shows a warning dialog.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;

namespace REGADD
{
    class Program
    {
        private static string eventDll = "FADEventMessage.dll";
        private static string eventSource = "FAD";
        private static string eventLogName = "Application";

        static void Main(string[] args)
        {
            if (IsAdministrator())
            {
                RegEventSrc();
                MessageBox.Show("Dll file was registered.\r\nDLLファイルをレジストリに登録しました。", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("This application need to run in administrator mode.\r\n管理者権限で実行してください。", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private static void RegEventSrc()
        {

            // Removing an existing source first makes a re-run replace the registration, so the
            // resource paths follow the executable's current folder.
            if (EventLog.SourceExists(eventSource, "."))
            {
                EventLog.DeleteEventSource(eventSource);
            }

            if (!EventLog.SourceExists(eventSource, "."))
            {
                // The DLL path comes from the entry assembly's directory rather than the working
                // directory.
                var assemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                var cdata = new EventSourceCreationData(eventSource, eventLogName);
                cdata.MessageResourceFile = Path.Combine(assemblyPath, eventDll);
                cdata.CategoryResourceFile = Path.Combine(assemblyPath, eventDll);
                // Tells the event log that the category resource file defines one category.
                cdata.CategoryCount = 1;
                EventLog.CreateEventSource(cdata);
            }
        }

        public static bool IsAdministrator()
        {
            var wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return wp.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
