/*
 * Copies every file under a source directory into a destination directory, keeping each file's
 * relative path, then starts a given program and deletes the source directory. It needs exactly
 * three arguments: source directory, destination directory and the program to run. With any other
 * count it exits without doing or printing anything. When a copy fails, the user is asked to retry
 * with any key or skip that file with Esc, so the run can block on console input.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace UpgradeAppNet2
{
    class Program
    {
        const bool test = false;

        static void Main(string[] args)
        {
            if (args != null && args.Length == 3)
            {
                string srcDir = args[0];
                string destDir = args[1];
                string runfile = args[2];

                // A missing directory stops the run after a keypress, before any file is copied.
                if (!Directory.Exists(srcDir))
                {
                    Console.WriteLine("升级文件临时目录不存在");
                    Console.ReadKey();
                    return;
                }
                if (!Directory.Exists(destDir))
                {
                    Console.WriteLine("软件目录不存在 " + destDir);
                    Console.ReadKey();
                    return;
                }

                //更新文件
                string[] files = System.IO.Directory.GetFiles(srcDir, "*.*", System.IO.SearchOption.AllDirectories);
                foreach (string s in files)
                {
                    string tag = s.Substring(srcDir.Length).TrimStart('\\', '/');
                    string src = System.IO.Path.Combine(srcDir, tag);
                    string dest = System.IO.Path.Combine(destDir, tag);
                    string filename = Path.GetFileName(dest);
                    string destPath = Path.GetDirectoryName(dest);
                    // Repeats until the copy succeeds or the user presses Esc.
                    while (true)
                    {
                        try
                        {
                            if (!Directory.Exists(destPath))
                            {
                                Directory.CreateDirectory(destPath);
                            }
                            // The true argument overwrites files already in the destination.
                            System.IO.File.Copy(src, dest, true);
                        }
                        catch (Exception ec)
                        {
                            Console.WriteLine("更新文件" + filename + "出错 " + ec.Message);
                            Console.Write("===== 1.重试更新请按任意键；2.忽略该文件请按Esc键 =====");
                            if (Console.ReadKey().Key == ConsoleKey.Escape)
                            {
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("忽略文件(" + filename + ")的更新");
                                break;
                            }
                            Console.WriteLine();
                            Console.WriteLine();
                            continue;
                        }
                        break;
                    }
                    // Also printed for skipped files, right after the skip message.
                    Console.WriteLine("更新文件" + filename);
                }

                Console.WriteLine("文件更新完成");

                Process.Start(runfile);

                Console.WriteLine("启动软件...");

                try
                {
                    // Deletion errors are ignored, because the files are already copied.
                    Directory.Delete(srcDir, true);
                }
                catch
                { }

                Thread.Sleep(2000);
            }
        }
    }
}
