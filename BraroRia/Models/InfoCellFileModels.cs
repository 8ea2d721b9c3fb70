/*
 * File types numbered from 1, so BaoYan is 2 and YuanShi 3; output modes start at 0.
 */
namespace BraroRia.Models
{
    public enum InfoCellFileType
    {
        Table = 1,
        BaoYan, YuanShi
    }

    public enum YuanSameProjectOutputMode
    {
        WriteOriginal = 0,
        WriteTongShang,
        MergeCell
    }
}
