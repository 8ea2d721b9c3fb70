/*
 * Adapts the shared axis management form to storage supplied as four delegates, one each for
 * loading, adding, deleting and updating axes. Each override first checks that the base-typed
 * model or node Tag is one of the nested 4CloudEdition types, throws a plain Exception with a
 * short message if not, and otherwise casts and calls the matching delegate. An axis's items are
 * edited as text, one item per line. Selecting a node copies its items into AxesListContentTextBox
 * and keeps the model in the box's Tag, and UpdateAxesItemsListContent later sends the edited
 * lines back through the update delegate. Adding relies on the add delegate writing the new id
 * into ReturnAxisId.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands;
using WelvoZo.Forms.Common;
using WelvoZo.Models;
using GarroRa.Forms.Common;
using GarroRa.Models;
using SyveNor;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.Forms.Common
{
    public class AxesManageForm4CloudEdition : AxesManageForm
    {
        /// <summary>
        /// Supplies the full axis list; GetAxes rejects any null entry in it.
        /// </summary>
        XFunc<List<AxisModel4CloudEdition>> _getAxesFunc;
        Action<DeleteAxisModel4CloudEdition> _deleteAxisAction;
        Action<AddAxisModel4CloudEdition> _addAxisAction;
        Action<UpdateAxisModel4CloudEdition> _updateAxisAction;

        public override AxisModel AddAxis(AddAxisModel model)
        {
            // Only AddAxisModel4CloudEdition is accepted, which is the type GetAddAxisModel
            // produces.
            if(!(model is AxesManageForm4CloudEdition.AddAxisModel4CloudEdition))
            {
                throw new Exception("新增轴线异常");
            }
            var addModel = model as AxesManageForm4CloudEdition.AddAxisModel4CloudEdition;
            // The add delegate must fill ReturnAxisId on the model it receives. The returned model
            // is built from that id and has no items yet; if the id is never written, it is 0.
            _addAxisAction(addModel);

            return new AxisModel4CloudEdition()
            {
                AxisId = addModel.ReturnAxisId,
                AxisName = addModel.AxisName,
                AxisItems = null
            };
        }

        public override AddAxisModel GetAddAxisModel(InputAxisData data)
        {
            // Only the name is carried over; UnitProjectId and ReturnAxisId stay 0 until the add
            // delegate sets them.
            return new AddAxisModel4CloudEdition()
            {
                AxisName = data.AxisName
            };
        }

        public override void DeleteAxis(DeleteAxisModel model)
        {
            if (!(model is DeleteAxisModel4CloudEdition))
            {
                throw new Exception("删除轴线异常");
            }
            var deleteModel = model as DeleteAxisModel4CloudEdition;
            _deleteAxisAction(deleteModel);
        }

        public override void UpdateAxis(UpdateAxisModel model)
        {
            if (!(model is UpdateAxisModel4CloudEdition))
            {
                throw new Exception("更新轴线异常");
            }
            var updateModel = model as UpdateAxisModel4CloudEdition;
            _updateAxisAction(updateModel);
        }

        public override List<AxisModel> GetAxes()
        {
            var result = new List<AxisModel>();
            // Copies the delegate's entries into a List<AxisModel>; a single null entry aborts the
            // whole load with an exception.
            var oldResulut = _getAxesFunc();
            foreach (var item in oldResulut)
            {
                if (item == null)
                {
                    throw new Exception("查询轴线异常");
                }
                result.Add(item);
            }
            return result;
        }

        public override void DeleteSelectedAxisNode(TreeNode node)
        {
            if(!(node.Tag is AxesManageForm4CloudEdition.AxisModel4CloudEdition))
            {
                throw new Exception("删除轴线节点异常");
            }
            var info = (AxesManageForm4CloudEdition.AxisModel4CloudEdition)node.Tag;
            // The delete delegate runs first, so if it throws, the node stays in the tree.
            DeleteAxis(new DeleteAxisModel4CloudEdition()
            {
                AxisId = info.AxisId
            });

            AxesTreeView.Nodes.Remove(node);
        }

        public override void LoadAxesTreeNodes()
        {
            // Axes are fetched before the tree is cleared, so a failing fetch leaves the current
            // nodes in place. A failed type check part-way through leaves only the nodes added so
            // far.
            var axisModels = GetAxes();
            AxesTreeView.Nodes.Clear();
            foreach (var axisModel in axisModels)
            {
                if (!(axisModel is AxesManageForm4CloudEdition.AxisModel4CloudEdition))
                {
                    throw new Exception("加载轴线异常");
                }
                // Each node gets a fresh model with the same id, name and items. The items list is
                // the same instance, not a copy.
                TreeNode newNode = MappingAxisNode(new AxisModel4CloudEdition()
                {
                    AxisId = ((AxesManageForm4CloudEdition.AxisModel4CloudEdition)axisModel).AxisId,
                    AxisName = ((AxesManageForm4CloudEdition.AxisModel4CloudEdition)axisModel).AxisName,
                    AxisItems = ((AxesManageForm4CloudEdition.AxisModel4CloudEdition)axisModel).AxisItems
                });
                AxesTreeView.Nodes.Add(newNode);

            }
        }

        public override TreeNode ReturnSingleAxisNodeTree(AxisModel model)
        {
            if (!(model is AxesManageForm4CloudEdition.AxisModel4CloudEdition))
            {
                throw new Exception("构建单树形节点异常");
            }
            var castModel = (model as AxesManageForm4CloudEdition.AxisModel4CloudEdition);
            return MappingAxisNode(castModel);
        }

        /// <summary>
        /// 更新AxesListContentTextBox
        /// </summary>
        public override void UpdateAxesItemsListContent()
        {
            // The Tag is set by ChangeSingleNodeInfoWhenChanged; while it is null, no axis is
            // selected and nothing is saved.
            if (AxesListContentTextBox.Tag!=null)
            {
                if (!(AxesListContentTextBox.Tag is AxesManageForm4CloudEdition.AxisModel4CloudEdition))
                {
                    throw new Exception("修改子轴线内容异常");
                }
                var getTextData = AxesListContentTextBox.Tag as AxesManageForm4CloudEdition.AxisModel4CloudEdition;                
                // The current items are rendered back to text and compared with the box, so the
                // update delegate runs only when the text differs.
                var oldTextConten = ConvertAxisItems2TextContent(getTextData);
                if (AxesListContentTextBox.Text != oldTextConten)
                {
                    var axisItemNames = ConvertTextContent2AxisItems(AxesListContentTextBox.Text);
                    _updateAxisAction(new UpdateAxisModel4CloudEdition()
                    {
                        AxisId = getTextData.AxisId,
                        AxisItemNames = axisItemNames
                    });
                    // The cached items are replaced with a fresh parse of the same text, so the
                    // Tag model holds the lines just sent.
                    getTextData.AxisItems = ConvertTextContent2AxisItems(AxesListContentTextBox.Text);
                }
                
            }
        }

        public override void ChangeSingleNodeInfoWhenChanged(TreeNode node)
        {
            if (!(node.Tag is AxesManageForm4CloudEdition.AxisModel4CloudEdition))
            {
                throw new Exception("切换轴线节点异常");
            }
            var tag = node.Tag as AxesManageForm4CloudEdition.AxisModel4CloudEdition;
            //设置AxesListContentTextBoxd
            AxesListContentTextBox.Text = ConvertAxisItems2TextContent(tag);
            // Storing the model in Tag ties the text box to this axis for
            // UpdateAxesItemsListContent.
            AxesListContentTextBox.Tag = tag;
        }

        public override void AddSelectedNodeInText(TreeNode node)
        {
            if (!(node.Tag is AxesManageForm4CloudEdition.AxisModel4CloudEdition))
            {
                throw new Exception("调入异常");
            }
            var tag = node.Tag as AxesManageForm4CloudEdition.AxisModel4CloudEdition;
            // _returnContentAction comes from the base form; when it is null, nothing happens.
            _returnContentAction?.Invoke(ConvertAxisItems2TextContent(tag));
        }

        public override void AddAndSaveAxisContent(string axisName, string axisContent)
        {
            // Makes two delegate calls: the add creates the axis by name, then the update stores
            // its items under the id the add delegate wrote into ReturnAxisId.
            var addResult = AddAxis(new AxesManageForm4CloudEdition.AddAxisModel4CloudEdition()
            {
                AxisName = axisName
            }) as AxesManageForm4CloudEdition.AxisModel4CloudEdition;
            UpdateAxis(new UpdateAxisModel4CloudEdition()
            {
                AxisId = addResult.AxisId,
                AxisItemNames = ConvertTextContent2AxisItems(axisContent)
            });
        }

        private string ConvertAxisItems2TextContent(AxisModel4CloudEdition model)
        {
            // Every item is followed by "\r\n", so items A and B give "A\r\nB\r\n". Null or empty
            // items give an empty string.
            string content = "";
            if(model.AxisItems==null || model.AxisItems.Count == 0)
            {
                return content;
            }
            model.AxisItems.ForEach(x =>
            {
                content += x + "\r\n";
            });
            return content;
        }

        private List<string> ConvertTextContent2AxisItems(string textContent)
        {
            List<string> result = new List<string>();
            // Null or empty text gives a list holding one empty string, not an empty list.
            if(textContent==null || textContent == "")
            {
                result.Add("");
                return result;
            }
            // Splitting on '\n' and then dropping '\r' accepts both line-ending styles. Text
            // ending in a newline yields a trailing empty item, so "A\r\nB\r\n" becomes A, B and
            // an empty string.
            string[] strings = textContent.Split('\n');
            foreach (var item in strings)
            {
                if(item.IndexOf('\r') == -1)
                {
                    result.Add(item);
                }
                else
                {
                    result.Add(item.Replace("\r", string.Empty));
                }
                
            }
            return result;
        }
    

        public AxesManageForm4CloudEdition(
            XFunc<List<AxisModel4CloudEdition>> getAxesFunc,
            Action<DeleteAxisModel4CloudEdition> deleteAxisAction,
            Action<AddAxisModel4CloudEdition> createAction,
            Action<UpdateAxisModel4CloudEdition> updateAxisAction
            )
        {
            InitializeComponent();
            _getAxesFunc = getAxesFunc;
            _deleteAxisAction = deleteAxisAction;
            // createAction is stored as the add delegate that AddAxis calls.
            _addAxisAction = createAction;
            _updateAxisAction = updateAxisAction;
        }

        /// <summary>
        /// model4CloutEdtion
        /// </summary>
        public class AxisModel4CloudEdition: AxisModel
        {
            public long AxisId { get; set; }
            /// <summary>
            /// May be null, as for a freshly added axis; ConvertAxisItems2TextContent treats null
            /// as empty.
            /// </summary>
            public List<string> AxisItems { get; set; }
        }

        public class AddAxisModel4CloudEdition: AddAxisModel
        {
            public string AxisName { get; set; }
            public long UnitProjectId { get; set; }
            public long ReturnAxisId { get; set; }
        }

        public class DeleteAxisModel4CloudEdition: DeleteAxisModel
        {
            public long AxisId { get; set; }
        }

        public class UpdateAxisModel4CloudEdition: UpdateAxisModel
        {
            public List<string> AxisItemNames { get; set; }
            public long AxisId { get; set; }
        }
    }

}
