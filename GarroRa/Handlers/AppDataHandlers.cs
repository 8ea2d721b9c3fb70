/*
 * Stores app data in small UTF-8 files: three most-recent-first string lists kept as JSON arrays
 * (search keywords, replace keywords and replace texts), and one plain-text default table id. Each
 * Get handler reads its file and sets a return property on the command only when the file exists;
 * otherwise that property is left as it was. Each Append handler loads its list, moves or adds the
 * entry to the front, and rewrites the whole file. The handlers share no state beyond the file
 * paths resolved through PathUtils.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using SyroRex.Bus;
using GarroRa.Commands.AppDatas;
using GarroRa.Utils;

namespace GarroRa.Handlers
{
    /// <summary>
    /// One instance serves eight command types, each through its own Handle overload.
    /// </summary>
    internal class AppDataHandlers :
        ICommandHandler<GetSearchKeywordsCommand>,
        ICommandHandler<GetReplaceKeywordsCommand>,
        ICommandHandler<GetReplaceTextsCommand>,
        ICommandHandler<AppendSearchKeywordCommand>,
        ICommandHandler<AppendReplaceTextCommand>,
        ICommandHandler<AppendReplaceKeywordCommand>,
        ICommandHandler<GetDefaultBydCommand>,
        ICommandHandler<SetDefaultBydCommand>
    {
        public void Handle(GetSearchKeywordsCommand command)
        {
            var filePath = PathUtils.GetSearchKeywordFilePath();
            if (File.Exists(filePath))
            {
                var keywords = File.ReadAllText(filePath, Encoding.UTF8) ?? string.Empty;

                // The file is expected to hold a JSON array of strings, in the form the matching
                // Append handler writes.
                var keywordsSplit = JsonConvert.DeserializeObject<List<string>>(keywords);

                command.ReturnKeywordList = keywordsSplit;
            }

        }

        public void Handle(AppendSearchKeywordCommand command)
        {
            // A null or empty keyword returns early, so the file is neither created nor reordered.
            if (string.IsNullOrEmpty(command.Keywords))
            {
                return;
            }

            var filePath = PathUtils.GetSearchKeywordFilePath();

            var keywordList = new List<string>();

            if (File.Exists(filePath))
            {
                var keywords = File.ReadAllText(filePath, Encoding.UTF8) ?? string.Empty;

                keywordList = JsonConvert.DeserializeObject<List<string>>(keywords);
            }

            // Removing before inserting keeps each entry unique and puts it first. For example,
            // ["a","b","c"] plus "b" gives ["b","a","c"], and plus "d" gives ["d","a","b","c"].
            // Matching is exact, and only the first equal entry is removed.
            keywordList.Remove(command.Keywords);

            keywordList.Insert(0, command.Keywords);


            // The whole list overwrites the file, which is created if it is absent.
            File.WriteAllText(filePath, JsonConvert.SerializeObject(keywordList), Encoding.UTF8);
        }


        public void Handle(GetReplaceKeywordsCommand command)
        {
            var filePath = PathUtils.GetReplaceKeywordFilePath();
            if (File.Exists(filePath))
            {
                var texts = File.ReadAllText(filePath, Encoding.UTF8) ?? string.Empty;

                var textsSplit = JsonConvert.DeserializeObject<List<string>>(texts);

                command.ReturnKeywordList = textsSplit;
            }
        }

        public void Handle(GetReplaceTextsCommand command)
        {
            var filePath = PathUtils.GetReplaceTextFilePath();
            if (File.Exists(filePath))
            {
                var texts = File.ReadAllText(filePath, Encoding.UTF8) ?? string.Empty;

                var textsSplit = JsonConvert.DeserializeObject<List<string>>(texts);

                command.ReturnTextList = textsSplit;
            }
        }

        public void Handle(AppendReplaceKeywordCommand command)
        {
            if (string.IsNullOrEmpty(command.Keywords))
            {
                return;
            }

            var filePath = PathUtils.GetReplaceKeywordFilePath();

            var keywordList = new List<string>();

            if (File.Exists(filePath))
            {
                var texts = File.ReadAllText(filePath, Encoding.UTF8) ?? string.Empty;

                keywordList = JsonConvert.DeserializeObject<List<string>>(texts);
            }

            // Uses the same move-to-front rule as the search keywords, applied to the
            // replace-keyword file.
            keywordList.Remove(command.Keywords);

            keywordList.Insert(0, command.Keywords);


            File.WriteAllText(filePath, JsonConvert.SerializeObject(keywordList), Encoding.UTF8);
        }

        public void Handle(AppendReplaceTextCommand command)
        {
            if (string.IsNullOrEmpty(command.Text))
            {
                return;
            }

            var filePath = PathUtils.GetReplaceTextFilePath();

            var textList = new List<string>();

            if (File.Exists(filePath))
            {
                var texts = File.ReadAllText(filePath, Encoding.UTF8) ?? string.Empty;

                textList = JsonConvert.DeserializeObject<List<string>>(texts);
            }

            // Uses the same move-to-front rule, applied to the replace-text file.
            textList.Remove(command.Text);

            textList.Insert(0, command.Text);


            File.WriteAllText(filePath, JsonConvert.SerializeObject(textList), Encoding.UTF8);
        }

        public void Handle(GetDefaultBydCommand command)
        {
            var filePath = PathUtils.GetDefaultBydFilePath();
            if (File.Exists(filePath))
            {
                // The default table id is stored as raw text rather than JSON, so the file content
                // is returned as it is.
                var bdTableId = File.ReadAllText(filePath, Encoding.UTF8) ?? string.Empty;

                command.ReturnTableId = bdTableId;
            }
        }

        public void Handle(SetDefaultBydCommand command)
        {
            var filePath = PathUtils.GetDefaultBydFilePath();

            // Overwrites any earlier default with the command's TableId as given.
            File.WriteAllText(filePath, command.TableId, Encoding.UTF8);
        }
        
    }
}
