/*
 * Keeps groups of cells that act as one text area, stored as a JSON list in the sheet variable
 * "global_merge_links". Each mutating call reads the whole list with GetGroups, changes it, and
 * writes it back through SaveGroups. SaveGroups first sorts every group's positions by sheet, row,
 * then column. SetCellString is the write path. When the target cell shares a group with other
 * cells, the text is split across them in sorted order by an estimated capacity per cell;
 * otherwise the single cell is written directly.
 */
using AxCELL50LibU;

using Newtonsoft.Json;

using NortaNia;
using NortaNia.Models;
using SyroRex.Exceptions;

using System;
using System.Collections.Generic;

namespace BraroRia.MergeLinks
{
    public static class MergeLinkUtils
    {
        /// <summary>
        /// Capacity estimate: width divided by 1.375 times the font size, truncated. Width 110 at
        /// size 10 gives 110 / 13.75 = 8.
        /// </summary>
        private static int GetCharLenthOfWidth(int width, float fontSize, string fontFamily)
        {
            // 单倍行距字体宽:Font.Size * 1.125
            // 单倍上下间距:Font.Size * 0.25
            // 每行高度为两者相加= Font.Size * 1.375

            float t = 1.375f;
            float cSize = t * fontSize;

            int result = (int)(width / cSize);

            return result;
        }

        /// <summary>
        /// Sorting keeps the stored positions in sheet, row, column order. A null list is saved as
        /// an empty JSON list.
        /// </summary>
        private static void SaveGroups(AxCell cell, List<MergeLinkGroupModel> groups)
        {
            #region 排序

            if (groups != null)
            {
                foreach (var item in groups)
                {
                    item.Positions?.Sort((x, y) =>
                    {
                        if (x.Sheet != y.Sheet)
                        {
                            return x.Sheet - y.Sheet;
                        }
                        else if (x.Row != y.Row)
                        {
                            return x.Row - y.Row;
                        }
                        else
                        {
                            return x.Col - y.Col;
                        }
                    });
                }
            }

            #endregion

            string jsonData = JsonConvert.SerializeObject(groups ?? new List<MergeLinkGroupModel>());
            CellUtils.SetStringVarContent(cell, "global_merge_links", jsonData);
        }

        /// <summary>
        /// Returns a new empty list when the variable is empty or its JSON deserializes to null, so
        /// callers can add to the result directly.
        /// </summary>
        public static List<MergeLinkGroupModel> GetGroups(AxCell cell)
        {
            string jsonData = CellUtils.GetStringVarContent(cell, "global_merge_links");
            if (string.IsNullOrEmpty(jsonData))
            {
                return new List<MergeLinkGroupModel>();
            }

            var list = JsonConvert.DeserializeObject<List<MergeLinkGroupModel>>(jsonData)
                       ?? new List<MergeLinkGroupModel>();

            return list;
        }

        /// <summary>
        /// The id is a freshly generated GUID string, which is returned. Names are not checked for
        /// duplicates.
        /// </summary>
        public static string CreateGroup(AxCell cell, string name)
        {
            var groups = GetGroups(cell);
            var id = Guid.NewGuid().ToString();

            groups.Add(new MergeLinkGroupModel()
            {
                Id = id,
                Name = name,
                Positions = new List<CellPosition>()
            });

            SaveGroups(cell, groups);

            return id;
        }

        public static void DeleteGroup(AxCell cell, string id)
        {
            var groups = GetGroups(cell);

            groups.RemoveAll(x => x.Id == id);

            SaveGroups(cell, groups);
        }

        public static void AddPositionToGroup(AxCell cell, string groupId, CellPosition position)
        {
            var groups = GetGroups(cell);

            var group = groups.Find(x => x.Id == groupId);

            if (group == null)
            {
                throw new BizException("分组不存在");
            }

            // The position is removed from every group, the target included, before being added
            // back. A cell added this way therefore sits in exactly one group, once. A missing
            // group throws BizException before anything is saved.
            foreach (var item in groups)
            {
                item.Positions.RemoveAll(x =>
                    x.Row == position.Row && x.Col == position.Col && x.Sheet == position.Sheet);
            }

            group.Positions.Add(position);

            SaveGroups(cell, groups);
        }

        /// <summary>
        /// An unknown group id is ignored, and nothing is saved.
        /// </summary>
        public static void RemovePositionFromGroup(AxCell cell, string groupId, CellPosition position)
        {
            var groups = GetGroups(cell);

            var group = groups.Find(x => x.Id == groupId);

            if (group == null)
            {
                return;
            }

            group.Positions.RemoveAll(x =>
                x.Row == position.Row && x.Col == position.Col && x.Sheet == position.Sheet);

            SaveGroups(cell, groups);
        }

        public static void RemovePositionFromAllGroups(AxCell cell, CellPosition position)
        {
            var groups = GetGroups(cell);

            foreach (var item in groups)
            {
                item.Positions.RemoveAll(x =>
                    x.Row == position.Row && x.Col == position.Col && x.Sheet == position.Sheet);
            }

            SaveGroups(cell, groups);
        }

        /// <summary>
        /// Returns every position of each group containing the cell, the cell itself included,
        /// sorted by sheet, row, column. A cell in no group gives an empty list.
        /// </summary>
        public static List<CellPosition> GetRelatePositions(AxCell cell, CellPosition position)
        {
            var groups = GetGroups(cell);

            var positions = new List<CellPosition>();

            foreach (var item in groups)
            {
                // 寻找该单元格在哪个组
                foreach (var p in item.Positions)
                {
                    if (p.Row == position.Row && p.Col == position.Col && p.Sheet == position.Sheet)
                    {
                        positions.AddRange(item.Positions);
                        break;
                    }
                }
            }

            positions.Sort((x, y) =>
            {
                if (x.Sheet != y.Sheet)
                {
                    return x.Sheet - y.Sheet;
                }
                else if (x.Row != y.Row)
                {
                    return x.Row - y.Row;
                }
                else
                {
                    return x.Col - y.Col;
                }
            });

            return positions;
        }

        /// <summary>
        /// Returns false and writes nothing when the cell has no partner cells. Otherwise each
        /// grouped cell in order gets the piece of text that fits it, and the last cell gets
        /// whatever remains, unsplit.
        /// </summary>
        public static bool TrySetCellStringToMergePosition(AxCell cell, CellPosition position, string value)
        {
            var positions = GetRelatePositions(cell, position);

            var positionsCount = positions?.Count ?? 0;

            // 没有其他相关联的格子
            if (positionsCount <= 1)
            {
                return false;
            }

            foreach (var item in positions)
            {
                // 将数据填冲满
                var isLast = positions.IndexOf(item) == positionsCount - 1;

                string cV;
                if (isLast)
                {
                    cV = value;
                }
                else
                {
                    // Each earlier cell takes a prefix sized by its own font and width, and the
                    // rest of value carries on to the next cell. Once value is empty, the
                    // remaining non-last cells are set to empty strings.
                    if (!string.IsNullOrEmpty(value))
                    {
                        // 每格最多放多少个字符
                        var fontFamily = CellUtils.GetFontFamily(cell, item);
                        var fontSize = CellUtils.GetFontSize(cell, item);
                        var width = CellUtils.GetPositionWidth(cell, item);

                        var charLenth = GetCharLenthOfWidth(width, fontSize, fontFamily);

                        cV = GetString(value, charLenth);
                        value = value.Length > cV.Length ? value.Substring(cV.Length) : string.Empty;
                    }
                    else
                    {
                        cV = string.Empty;
                    }
                }

                // 将字符串分配到单元格
                CellUtils.SetCellString(cell, item, cV);
            }

            return true;
        }

        /// <summary>
        /// Spends a budget of width units: 1 per character above 127 and 0.5 per other character.
        /// It returns the text before the character that brings the budget to zero or below. With
        /// width 2, "ab中" gives "ab". A width of 0 returns an empty string for any non-empty text,
        /// leaving the whole value to later cells.
        /// </summary>
        private static string GetString(string text, int width)
        {
            double size = Convert.ToDouble(width);

            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            for (int i = 0; i < text.Length; i++)
            {
                char item = text[i];
                if (item > 127)
                {
                    size -= 1;
                }
                else
                {
                    size -= 0.5;
                }

                if (size <= 0)
                {
                    return text.Substring(0, i);
                }
            }

            return text;
        }

        /// <summary>
        /// Entry point for writing text. Grouped cells get the split write, and any other cell
        /// falls back to a plain single-cell write.
        /// </summary>
        public static void SetCellString(AxCell cell, CellPosition position, string value)
        {
            if (!TrySetCellStringToMergePosition(cell, position, value))
            {
                CellUtils.SetCellString(cell, position, value);
            }
        }
    }
}
