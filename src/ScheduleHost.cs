/*
 * Runs a PowerShell backup script from the executable's folder without a window, waits for it, and
 * returns its exit code as this program's own, showing a dialog if launching fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal class ScheduleHost
{
    [STAThread]
    private static int Main(string[] args)
    {
        try
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string powerShell = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "WindowsPowerShell", "v1.0", "powershell.exe");
            // Only an exact first argument of "--catch-up" selects the missed-backup script; any
            // other input, or none, runs the scheduled one.
            string scriptFile = Path.Combine(baseDir, args.Length > 0 && args[0] == "--catch-up" ? "MISSED_BACKUP.ps1" : "SCHEDULED_BACKUP.ps1");
            // The trailing backslash is trimmed because a value ending in a backslash would escape
            // the closing quote when PowerShell parses the argument line.
            ProcessStartInfo psi = new ProcessStartInfo(
                powerShell,
                "-NoProfile -STA -WindowStyle Hidden -ExecutionPolicy Bypass -File \"" + scriptFile + "\" -WorkDir \"" + baseDir.TrimEnd('\\') + "\""
            );
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.WorkingDirectory = baseDir;
            using (Process process = Process.Start(psi))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "내 백업 예약 실행 오류");
            // Exit code 1 reports a failed launch to the caller.
            return 1;
        }
    }
}
