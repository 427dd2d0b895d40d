using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Norremex.Jupiter.JM1
{
    class DIFxPrecursor
    {
        public static int Main(string[] args)
        {
            Process localProcess = null;
            // Starts as failure so that any caught exception still makes the launcher return 1.
            int result = 1;
            try
            {
                localProcess = new Process();
                string architecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine).ToLower();
                // The architecture name picks the tool beside this executable. For example,
                // "AMD64" gives dpinst_amd64.exe.
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "dpinst_" + architecture + ".exe";
                string arguments = "";
                foreach (string arg in args)
                {
                    // Arguments are joined with spaces. One that is empty or holds a space, a tab
                    // or a quote is quoted, with its backslashes and quotes escaped, so the
                    // installer receives it whole. For example, C:\My Folder is passed as
                    // "C:\My Folder".
                    arguments = arguments + (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0 ? arg
                        : "\"" + Regex.Replace(Regex.Replace(arg, @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\"") + " ";
                }
                ProcessStartInfo info = new ProcessStartInfo(fileName, arguments)
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    RedirectStandardError = true
                };
                localProcess.StartInfo = info;
                localProcess.Start();
                // Both output pipes are read, and their text dropped, while the installer runs,
                // so a full pipe cannot block it while this waits for its exit.
                localProcess.BeginOutputReadLine();
                localProcess.BeginErrorReadLine();
                localProcess.WaitForExit();
                // Only the upper 16 bits of the exit code decide failure, so any code below
                // 0x10000 counts as success. For example, 0x00000101 returns 0, while 0x80010000
                // returns 1.
                result = ((localProcess.ExitCode & -65536) == 0) ? 0 : 1;
            }
            catch (Win32Exception exception)
            {
                Console.WriteLine("Win32 Exception：{0}", exception.ToString());
            }
            catch (Exception exception)
            {
                Console.WriteLine("Exception：{0}", exception.ToString());
            }
            finally
            {
                localProcess.Close();
                localProcess.Dispose();
                localProcess = null;
            }
            return result;
        }
    }
}
