/*
 * Builds the absolute paths of the application's local files. Most paths start at
 * Application.StartupPath, usually under its data folder. They use one subfolder per kind of
 * record and the numeric or string id as the file name. Cache files go instead under a nyccp
 * folder in the system temp directory, and the special-character font path starts from WINDIR.
 * None of the methods here checks for or creates files itself, and ids are not validated, so id -5
 * simply yields -5.data.
 */
using SyroRex.Utils;
using System;
using System.IO;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    class PathUtils
    {
        /// <summary>
        /// The id is the whole file name: cellFileId 12 gives
        /// StartupPath\data\self_mb_node_data\12.data.
        /// </summary>
        public static string GetSelfMbCellPath(long cellFileId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "self_mb_node_data", $"{cellFileId}.data");
        }

        public static string GetBaoYanDanCellPath(long cellFileId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "baoYanDan_mb_node_data", $"{cellFileId}.data");
        }

        public static string GetMbCellPath(long cellInfoId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "mb_node_data", $"{cellInfoId}.data");
        }

        public static string GetMbXmlTemplatePath(long templateId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "mb_xml_template", $"{templateId}.data");
        }

        public static string GetMbNodeInfoPath(long mbNodeId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "mb_node_info_data", $"{mbNodeId}.data");
        }

        /// <summary>
        /// Project files get one folder per projectId: fileId 7 in project 3 maps to
        /// data\project_data\3\7.data. The arguments come fileId first, the reverse of
        /// GetChangeCellPath.
        /// </summary>
        public static string GetCellPath(long fileId, long projectId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "project_data", projectId.ToString(), $"{fileId}.data");
        }

        public static string GetChangeCellPath(long projectId, string fileId)
        {
            // fileId is a string here and is joined with .data as given.
            return IOUtils.PathCombine(Application.StartupPath, "data", "project_change_data", projectId.ToString(), fileId + ".data");
        }

        [Obsolete]
        public static string GetChangeCellListPathOld(long projectId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "project_change_data_list", $"{projectId}.json");
        }

        /// <summary>
        /// Puts the list beside the per-project folders that GetChangeCellPath uses, so project 3
        /// has both 3.json and a folder 3 under project_change_data. The older method kept lists in
        /// a separate project_change_data_list folder.
        /// </summary>
        public static string GetChangeCellListPathV2(long projectId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "project_change_data", $"{projectId}.json");
        }

        [Obsolete("本地保存已弃用，改为线上保存")]
        public static string GetAppSettingsFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "appsettings.json");
        }

        public static string GetPrintSettingFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "printsetting.json");
        }

        public static string GetSearchKeywordFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "searchkeywords.txt");
        }

        public static string GetReplaceKeywordFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "replacekeywords.txt");
        }

        public static string GetReplaceTextFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "replacetexts.txt");
        }

        public static string GetReplaceProjectProfileFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "replace_project_profile.tmp");
        }

        /// <summary>
        /// Without a version the file goes to custom_project_data as {mbId}.data. With a version,
        /// the overload below uses the mb_data folder instead: mbId 8, version 2 gives
        /// mb_data\8-2.data.
        /// </summary>
        public static string GetMbDataFilePath(long mbId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "custom_project_data", $"{mbId}.data");
        }

        public static string GetMbDataFilePath(long mbId, int version)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "mb_data", $"{mbId}-{version}.data");
        }

        /// <summary>
        /// Shares the custom_project_data folder with the one-argument GetMbDataFilePath, but its
        /// fixed JSON name cannot clash with those numeric .data names.
        /// </summary>
        public static string GetProjectDataFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "custom_project_data", "CustomProjectModel.json");
        }

        /// <summary>
        /// unitProjectId 4 with wbsVersion 10 gives data\wbs_data\4-10.json.
        /// </summary>
        public static string GetWbsDataFilePath(long unitProjectId, long wbsVersion)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "wbs_data", $"{unitProjectId}-{wbsVersion}.json");
        }

        public static string GetDefaultBydFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "defaultbyd.txt");
        }

        public static string GetAddingDataFilePath(string fileId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "adding_data", fileId + ".data");
        }

        public static string GetGlobalSettingsFilePath()
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "globalsettings.json");
        }

        /// <summary>
        /// Each project's handle_data folder holds list.json plus cells, links and pdfs subfolders.
        /// The methods below key those subfolders by the same fileId, with .data, .json and .pdf
        /// extensions.
        /// </summary>
        public static string GetHandleCellListPath(long projectId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "handle_data", projectId.ToString(), "list.json");
        }

        public static string GetHandleCellDataPath(long projectId, string fileId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "handle_data", projectId.ToString(), "cells", fileId + ".data");
        }

        public static string GetHandleCellLinkPath(long projectId, string fileId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "handle_data", projectId.ToString(), "links", fileId + ".json");
        }

        public static string GetHandleCellPdfPath(long projectId, string fileId)
        {
            return IOUtils.PathCombine(Application.StartupPath, "data", "handle_data", projectId.ToString(), "pdfs", fileId + ".pdf");
        }

        /// <summary>
        /// Forward slashes become backslashes and leading backslashes are trimmed, so both
        /// /logo.ico and \logo.ico give StartupPath\logo.ico. The trim keeps the part relative,
        /// because Path.Combine drops earlier parts when a later one is rooted. A null path throws
        /// NullReferenceException.
        /// </summary>
        public static string GetAppFilePath(string path)
        {
            path = path.Replace('/', '\\').TrimStart('\\');
            return IOUtils.PathCombine(Application.StartupPath, path);
        }

        public static string GetIconFilePath()
        {
            return GetAppFilePath("/logo.ico");
        }

        /// <summary>
        /// fileName is joined as given; GetOrDownloadResLocalPath passes a hash-based name here.
        /// </summary>
        public static string GetCacheFilePath(string fileName)
        {
            return IOUtils.PathCombine(GetTempPath(), "cache_files", fileName);
        }

        /// <summary>
        /// Uses Path.Combine directly rather than IOUtils.PathCombine.
        /// </summary>
        public static string GetTempPath()
        {
            return Path.Combine(Path.GetTempPath(), "nyccp");
        }

        /// <summary>
        /// Removes, rather than replaces, every character invalid in paths and then in file names,
        /// so a:b/c becomes abc. Null or empty input comes back unchanged. Input made only of
        /// invalid characters comes back empty.
        /// </summary>
        public static string ClearFolderNameInvalidChars(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            foreach (var c in Path.GetInvalidPathChars())
            {
                input = input.Replace(c.ToString(), string.Empty);
            }
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                input = input.Replace(c.ToString(), string.Empty);
            }
            return input;
        }

        /// <summary>
        /// Runs the same two removal loops as ClearFolderNameInvalidChars, so both methods return
        /// identical results for any input.
        /// </summary>
        public static string ClearFileNameInvalidChars(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            foreach (var c in Path.GetInvalidPathChars())
            {
                input = input.Replace(c.ToString(), string.Empty);
            }
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                input = input.Replace(c.ToString(), string.Empty);
            }
            return input;
        }

        public class CellComponents
        {
            /// <summary>
            /// Paths under StartupPath\ZuJian\Cellu. As expression-bodied properties, they are
            /// rebuilt on each read.
            /// </summary>
            public static string CellFilePath => IOUtils.PathCombine(Application.StartupPath, "ZuJian", "Cellu", "Cellu.ocx");

            public static string YRWXlsFilePath => IOUtils.PathCombine(Application.StartupPath, "ZuJian", "Cellu", "YRWxls86.ocx");
        }

        public class Fonts
        {
            /// <summary>
            /// Built by string formatting from the WINDIR environment variable rather than
            /// StartupPath. It names the file TSZF.TTE, the same file name as TteFilePath. If
            /// WINDIR is unset, the result starts with \fonts.
            /// </summary>
            public static string FontsFolder => $"{Environment.GetEnvironmentVariable("WINDIR")}\\fonts\\TSZF.TTE";

            public static string ExeFilePath => IOUtils.PathCombine(Application.StartupPath, "ZuJian", "特殊字符2", "安装特殊字符.exe");

            public static string EufFilePath => IOUtils.PathCombine(Application.StartupPath, "ZuJian", "特殊字符2", "TSZF.EUF");

            public static string TteFilePath => IOUtils.PathCombine(Application.StartupPath, "ZuJian", "特殊字符2", "TSZF.TTE");
        }
    }
}
