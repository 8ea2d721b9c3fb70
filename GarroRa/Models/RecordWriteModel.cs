namespace GarroRa.Models
{
    /// <summary>
    /// 写入记录的数据：Excel 文件数据
    /// </summary>
    public class RecordWriteModel
    {
        public byte[] ExcelOutputData { get; set; }
    }
}
