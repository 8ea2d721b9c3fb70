/*
 * Resolves a resource reference to a local file path. References starting with a slash or
 * backslash are looked up under the application folder. Anything else is treated as a URL,
 * downloaded once and then served from the cache.
 */
using SyroRex.Utils;
using System;
using System.IO;
using System.Net;

namespace GarroRa.Utils
{
    class ResUtils
    {
        /// <summary>
        /// 如果不存在本地就下载资源
        /// </summary>
        /// <param name="pathOrUrl">路径或URL路径</param>
        /// <returns></returns>
        public static string GetOrDownloadResLocalPath(string pathOrUrl)
        {
            if (string.IsNullOrEmpty(pathOrUrl))
            {
                return null;
            }

            // Local references are never downloaded: a missing file returns null, as empty input
            // does.
            if (pathOrUrl.StartsWith("/") || pathOrUrl.StartsWith(@"\"))
            {
                var path = PathUtils.GetAppFilePath(pathOrUrl);
                if (File.Exists(path))
                {
                    return path;
                }
                else
                {
                    return null;
                }
            }

            // The name is the SecurityUtils.SHA256 value of the whole string plus its extension,
            // so one URL always maps to one cache file. For example, a .png URL becomes
            // <hash>.png.
            var resFileName = $"{SecurityUtils.SHA256(pathOrUrl)}{Path.GetExtension(pathOrUrl)}";
            var resPath = PathUtils.GetCacheFilePath(resFileName);
            if (File.Exists(resPath))
            {
                return resPath;
            }
            else
            {
                // Downloads to a Guid-named temp file and moves it into the cache only after
                // DownloadFile returns. A failed download therefore never leaves a partial file
                // under the cache name.
                var tempPath = Path.Combine(PathUtils.GetTempPath(),
                    $"{Guid.NewGuid()}{Path.GetExtension(pathOrUrl)}");

                IOUtils.CreateDirectoryForFileIfNot(tempPath);
                using (var client = new WebClient())
                {
                    client.DownloadFile(pathOrUrl, tempPath);
                }

                IOUtils.CreateDirectoryForFileIfNot(resPath);
                File.Move(tempPath, resPath);
                return resPath;
            }

        }
    }
}
