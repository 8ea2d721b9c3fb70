using GarroRa.Commands2.UnitProjectDatas;
using SyroRex.Bus;

namespace GarroRa.Utils
{
    /// <summary>
    /// 单位工程内各超链接的首个值：存放在单位工程的超链接内容中，按超链接名称取
    /// </summary>
    class LinkFirstValueStorage
    {
        /// <summary>
        /// 取单位工程中 linkName 的首个值；没有时为 null
        /// </summary>
        public static string GetFileName(ICommandSender commandSender, long unitProjectId, string linkName)
        {
            return commandSender.SendAndGetResult(new GetLinkContentCommand
            {
                UnitProjectId = unitProjectId,
                LinkId = linkName
            }, m => m.ReturnContent);
        }
    }
}
