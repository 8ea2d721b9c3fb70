using System.Diagnostics;
using System.IO;
using Xunit;

namespace NYCCPApp.Tests.UpgradeApp
{
    public class UpgradeProgramTests
    {
        static string Run(params string[] args)
        {
            string exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "UpgradeAppNet2.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true
            };
            using (var p = Process.Start(info))
            {
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void CopiesEveryFileOverThenStartsTheProgramAndDeletesTheSource()
        {
            string root = NewDir(), src = Path.Combine(root, "src"), dest = Path.Combine(root, "dest");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            Directory.CreateDirectory(dest);
            File.WriteAllText(Path.Combine(src, "a.txt"), "new");
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "b");
            File.WriteAllText(Path.Combine(dest, "a.txt"), "old");
            string started = Path.Combine(root, "started"), program = Path.Combine(root, "start.sh");
            File.WriteAllText(program, "#!/bin/sh\ntouch '" + started + "'\n");
            Process.Start("chmod", "+x " + program).WaitForExit();

            string output = Run(src, dest, program);

            Assert.Equal("new", File.ReadAllText(Path.Combine(dest, "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(dest, "sub", "b.txt")));
            Assert.True(File.Exists(started));
            Assert.False(Directory.Exists(src));
            Assert.Contains("文件更新完成", output);
        }

        [Fact]
        public void AMissingFolderPrintsItsMessageAndCopiesNothing()
        {
            string root = NewDir(), dest = Path.Combine(root, "dest");
            Assert.Contains("升级文件临时目录不存在", Run(Path.Combine(root, "none"), dest, "x"));
            Assert.Contains("软件目录不存在", Run(root, dest, "x"));
            Assert.False(Directory.Exists(dest));
        }

        [Fact]
        public void AnyOtherArgumentCountExitsWithoutWork()
        {
            string root = NewDir();
            Assert.Equal("", Run(root, root));
        }
    }
}
