/*
 * Defines the request and response shapes that ApiHandlers exchanges with the server, grouped by
 * area into nested classes inside the private ApiModels class. Handlers build the request models
 * from command fields and pass them to PostAsJson, or name the response models as type arguments
 * of Get and PostAsJson. They then copy the results into command return properties or
 * GarroRa.Models types. Enum-valued fields travel here as int and are cast at the handler
 * boundary. Because ApiModels is private and nested, none of these types can be used outside
 * ApiHandlers.
 */
using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Handlers
{
    internal partial class ApiHandlers
    {
        /// <summary>
        /// Private nesting limits these wire types to the ApiHandlers partial class, so changing
        /// one affects only the handlers there and what they send or read; callers only ever
        /// receive GarroRa.Models or command types.
        /// </summary>
        private class ApiModels
        {
            /// <summary>
            /// Models for the common routes: temp-file upload info, link and app settings, and the
            /// report2 exchange.
            /// </summary>
            public class Commons
            {
                /// <summary>
                /// Reply of the temp-file upload route; the handler copies all four strings one for
                /// one into GetTempFileUploadInfoCommand.ResultModel.
                /// </summary>
                public class GetTempFileUploadInfoModel
                {
                    public string Authorization { get; set; }
                    public string PutUrl { get; set; }
                    public string FilePath { get; set; }
                    public string FileUrl { get; set; }
                }

                public class SaveLinkSettingsModel
                {
                    public long UnitProjectId { get; set; }
                    /// <summary>
                    /// Assigned straight from the command, so the same dictionary instance is sent;
                    /// as dictionary keys, each link name appears at most once per request.
                    /// </summary>
                    public Dictionary<string, string> LinkAndSettings { get; set; }
                }

                /// <summary>
                /// Body for saving user app settings; the Settings dictionary is handed over from
                /// the command unchanged.
                /// </summary>
                public class SaveUserAppSettingsModel
                {
                    public Dictionary<string, string> Settings { get; set; }
                }

                /// <summary>
                /// One entry of the list the report2 route replies with; the handler maps each
                /// entry to GarroRa.Models.ClientCommand with the same two strings.
                /// </summary>
                public class ClientCommand
                {
                    public string CommandCode { get; set; }
                    public string CommandParameter { get; set; }
                }

                /// <summary>
                /// Body of the report2 POST; all three values come straight from Report2Command,
                /// and the reply is read as a list of ClientCommand.
                /// </summary>
                public class Report2Model
                {
                    public int RequestIndex { get; set; }
                    public long DbDataVersion { get; set; }
                    public int HeartbeatInterval { get; set; }
                }
            }

            /// <summary>
            /// Models for the selfmb routes that add, read, edit, sort and move nodes.
            /// </summary>
            public class SelfMbs
            {
                public class AddNodeModel
                {
                    public long? ParentNodeId { get; set; }
                    /// <summary>
                    /// Carried as int; handlers fill it with (int)command.NodeType and read it back
                    /// with a cast to MbNodeType, which accepts any int without checking that it
                    /// names a defined member.
                    /// </summary>
                    public int NodeType { get; set; }
                    public string Title { get; set; }
                    public string TableName { get; set; }
                    public string TableNumber { get; set; }
                    public int SortNo { get; set; }
                    public string CellFilePath { get; set; }
                }

                /// <summary>
                /// Reply of AddNode; a null reply makes the handler throw BizException before these
                /// values are read.
                /// </summary>
                public class AddNodeResultModel
                {
                    public long Id { get; set; }
                    public long? CellFileId { get; set; }
                }

                /// <summary>
                /// Node as returned by the selfmb GetNode and GetNodes routes, both for the current
                /// project and under another project's base; handlers copy Id, ParentNodeId,
                /// NodeType, Title, TableName, TableNumber, SortNo and CellFileId into
                /// SelfMbNodeModel.
                /// </summary>
                public class NodeModel
                {
                    public long Id { get; set; }
                    /// <summary>
                    /// 父节点Id
                    /// </summary>
                    
                    public long? ParentNodeId { get; set; }
                    /// <summary>
                    /// 节点类型
                    /// </summary>
                    
                    public int NodeType { get; set;}
                    /// <summary>
                    /// 标题
                    /// </summary>
                    
                    public string Title { get; set;}
                    /// <summary>
                    /// 表名
                    /// </summary>
                    
                    public string TableName { get; set; }
                    /// <summary>
                    /// 表编号
                    /// </summary>
                    
                    public string TableNumber { get; set; }
                    /// <summary>
                    /// 同级排序号（从0开始）
                    /// </summary>
                    
                    public int SortNo { get; set; }
                    /// <summary>
                    /// 表格单元格数据文件ID
                    /// </summary>
                    
                    public long? CellFileId { get; set; }

                    public long ProjectId { get; set; }
                }

                /// <summary>
                /// Body that replaces a node's cell file; the matching result below carries the new
                /// CellFileId, which unlike AddNodeResultModel.CellFileId is not nullable.
                /// </summary>
                public class UpdateNodeCellModel
                {
                    public long Id { get; set; }
                    public string CellFilePath { get; set; }
                }

                public class UpdateNodeCellResultModel
                {
                    public long CellFileId { get; set; }
                }

                /// <summary>
                /// Body for editing a node's type, title and table fields; it carries no
                /// ParentNodeId or SortNo, which travel in UpdateNodeSortModel and
                /// UpdateNodeParentModel.
                /// </summary>
                public class UpdateNodeInfoModel
                {
                    public long Id { get; set; }
                    public int NodeType { get; set; }
                    public string Title { get; set; }
                    public string TableName { get; set; }
                    public string TableNumber { get; set; }
                }

                public class UpdateNodeSortModel
                {
                    /// <summary>
                    /// Maps node id to its new sort number; since ids are dictionary keys, each id
                    /// appears at most once per request, e.g. {10: 0, 11: 1} sends sort numbers 0
                    /// and 1 for nodes 10 and 11.
                    /// </summary>
                    public Dictionary<long,int> IdAndSortNos { get; set; }
                }

                public class UpdateNodeParentModel
                {
                    public long NodeId { get; set; }
                    /// <summary>
                    /// Nullable, so a move request can carry no target parent id; SortNo is sent
                    /// alongside it in the same request.
                    /// </summary>
                    public long? ToParentId { get; set; }
                    public int SortNo { get; set; }
                }
            }

            /// <summary>
            /// Models for the BaoYanDan routes; they follow the SelfMbs set, with ParentId and Type
            /// in place of ParentNodeId and NodeType, and the list item calls its file id
            /// CellCloudFileId.
            /// </summary>
            public class BaoYanDans
            {
                public class AddBaoYanDanModel
                {
                    public string CellFilePath { get; set; }
                    public long? ParentId { get; set; }
                    public int SortNo { get; set; }
                    public string Title { get; set; }
                    /// <summary>
                    /// An int on the wire; the handler fills it with (int)command.Type and reads it
                    /// back as BaoYanDanType.
                    /// </summary>
                    public int Type { get; set; }
                }

                /// <summary>
                /// A null reply makes the add handler throw BizException; otherwise Id and
                /// CellFileId go to AddBaoYanDanCommand.ResultModel.
                /// </summary>
                public class AddBaoYanDanResultModel
                {
                    public long? CellFileId { get; set; }
                    public long Id { get; set; }
                }

                /// <summary>
                /// List item of GetBaoYanDanList, read both for the current project and, through
                /// GetProjectApiBase, for another project.
                /// </summary>
                public class BaoYanDanModel
                {
                    public long? CellCloudFileId { get; set; }
                    public long Id { get; set; }
                    public long? ParentId { get; set; }
                    public int SortNo { get; set; }
                    public string Title { get; set; }
                    public int Type { get; set; }

                    public long ProjectId { get; set; }
                }

                /// <summary>
                /// Body that sets a BaoYanDan's cell file; the handler fills Id from BaoYanDanId
                /// and CellFilePath from CellCloudFilePath.
                /// </summary>
                public class UpdateBaoYanDanCellModel
                {
                    public string CellFilePath { get; set; }
                    public long Id { get; set; }
                }

                public class UpdateBaoYanCellResultModel
                {
                    public long CellFileId { get; set; }
                }

                public class UpdateBaoYanDanInfoModel
                {
                    public long Id { get; set; }
                    public string Title { get; set; }
                }

                public class UpdateBaoYanDanSortModel
                {
                    /// <summary>
                    /// Id-to-sort-number map; each id can occur only once, being a dictionary key.
                    /// </summary>
                    public Dictionary<long,int> BaoYanDanIdAndSortNos { get; set; }
                }

                /// <summary>
                /// Same shape as UpdateNodeParentModel, posted to the BaoYanDan move route instead.
                /// </summary>
                public class UpdateBaoYanDanParentModel
                {
                    public long NodeId { get; set; }
                    public long? ToParentId { get; set; }
                    public int SortNo { get; set; }
                }
            }

            public class Axis
            {
                /// <summary>
                /// Axis with its item names; the handler passes AxisItems into
                /// GarroRa.Models.AxisModel as the same list reference, not a copy.
                /// </summary>
                public class AxisModel
                {
                    public long Id { get; set; }
                    public string Name { get; set; }
                    public List<string> AxisItems { get; set; }
                }

                /// <summary>
                /// Body for adding an axis under a unit project; the reply carries only the new
                /// AxisId, and a null reply makes the handler throw.
                /// </summary>
                public class AddAxisModel
                {
                    public string Name { get; set; }
                    public long UnitProjectId { get; set; }
                }

                public class AddAxisResultModel
                {
                    public long AxisId { get; set; }
                }

                /// <summary>
                /// Sends the item names for the axis given by AxisId in one body.
                /// </summary>
                public class UpdateAxisItemsModel
                {
                    public List<string> AxisItemNames { get; set; }
                    public long AxisId { get; set; }
                }
            }

            public class Mbs
            {
                /// <summary>
                /// Body for fetching several nodes at once; the handler throws instead of sending
                /// it when NodeIds is null or empty.
                /// </summary>
                public class BatchGetNodeModel
                {
                    public List<long> NodeIds { get; set; }
                }
            }

            /// <summary>
            /// Models for the signature routes: company list, sign settings, submittable check and
            /// submission.
            /// </summary>
            public class Signature
            {
                public class GetSignatureAuthModel
                { 
                    public bool IsSigned { get; set; }
                }

                /// <summary>
                /// Company entry; CompanyType is already the GarroRa.Models enum, so it passes into
                /// CompanyModel without a cast.
                /// </summary>
                public class GetCompanysModel
                {
                    public long Id { get; set; }
                    public CompanyType CompanyType { get; set; }
                    public string CompanyName { get; set; }
                }

                /// <summary>
                /// Sign setting as read: a nested archive category and a sign list whose items
                /// carry CompanyId and SignOrder, each rebuilt by the handler into
                /// SignSettingModel's own nested types.
                /// </summary>
                public class GetSignSettingModel
                {
                    public List<SignFlowItemModel> SignList { get; set; }
                    public ArchiveCategoryModel ArchiveCategory { get; set; }
                    public class ArchiveCategoryModel
                    { 
                        public string Name { get; set; }
                        public string Code { get; set; }
                        public string Path { get; set; }
                    }

                    public class SignFlowItemModel
                    {
                        public long CompanyId { get; set; }
                        public int SignOrder { get; set; }
                    }
                }

                public class SetSignSettingModel
                {
                    /// <summary>
                    /// The write side flattens the archive category into ACName, ACCode and ACPath,
                    /// which the handler fills from SignSetting.ArchiveCategory Name, Code and
                    /// Path.
                    /// </summary>
                    public string ACName { get; set; }
                    public string ACCode { get; set; }
                    public string ACPath { get; set; }
                    public long InfoId { get; set; }
                    public List<SignFlowItemModel> SignList { get; set; }
                    /// <summary>
                    /// Declared apart from GetSignSettingModel.SignFlowItemModel even though the
                    /// fields match, so the read and write handlers each map to their own type.
                    /// </summary>
                    public class SignFlowItemModel
                    {
                        public long CompanyId { get; set; }
                        public int SignOrder { get; set; }
                    }
                }

                /// <summary>
                /// Reply of the submittable check; the handler passes on only this flag.
                /// </summary>
                public class GetSubmittableStatusModel
                { 
                    public bool Submittable { get; set; }
                }

                /// <summary>
                /// Submission body; Xml, Json and TbXml are passed through as strings with no
                /// processing in the handler, and IsSubmitFlow is copied from the command.
                /// </summary>
                public class SubmitSignFlowModel
                {
                    public long InfoId { get; set; }
                    public bool IsSubmitFlow { get; set; }
                    public string Xml { get; set; }
                    public string Json { get; set; }
                    public string TbXml { get; set; }
                }
            }

            /// <summary>
            /// Status reply of the sign-setting and submission routes; handlers copy Code and
            /// Message into their command's own status type.
            /// </summary>
            public class StatusModel
            {
                public int Code { get; set; }
                public string Message { get; set; }
                /// <summary>
                /// SUCCESSED and FAILED name the Code values 1 and 0.
                /// </summary>
                public const int SUCCESSED = 1;
                public const int FAILED = 0;
            }

            /// <summary>
            /// Body for adding a space self example from an InfoId; the reply is read directly as
            /// SpaceSelfExampleModel.
            /// </summary>
            public class SpaceSelfExample { 
                public class AddSpaceSelfExampleModel
                {
                    public long InfoId { get; set; }
                }
            }
        }
    }
}
