/*
 * A bus command pairing an input file id with a URL string that nothing in this class sets.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 获取文件的URL
    /// </summary>
    class GetFileUrlCommand : Command
    {
        public long FileId { get; set; }

        public string ReturnFileUrl { get; set; }
    }
}
