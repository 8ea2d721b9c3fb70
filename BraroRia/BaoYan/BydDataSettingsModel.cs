/*
 * Keeps the fill settings for a work name and for a table name, each serialized as JSON into its
 * own cell global variable. Each subclass builds the auto-fill text by joining its parts, putting
 * a default in place of each null part, while the manual option returns the manual text.
 * CreateBydEmptyDataSettings gives a blank object only when one of the cell's links has a Note
 * equal to the subclass's link code. ResaveThisBaoYanSettings2Cell and GetBaoYanSettingFromCell
 * make the write and read round trip.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using BraroRia.Links;
using System;

namespace BraroRia.BaoYan
{
	/// <summary>
	/// 报验单表格设置数据存放格式
	/// 采用json格式存放
	/// 存放于保险Excel表格的CELL全局变量中
	/// 添加了v2功能的表格都会有该变量并与该类进行对应
	/// </summary>
    public abstract class BydDataSettingsModel
    {
		/// <summary>
		/// 获取第一种设置下的返回数据
		/// </summary>
		/// <returns></returns>
        public abstract string GetFirstOptionConcatStr();

		/// <summary>
		/// 用于将该settings模型对象重新保存到Excel表格的cell中
		/// </summary>
		/// <param name="cell"></param>
		public abstract void ResaveThisBaoYanSettings2Cell(AxCell cell);

		/// <summary>
		/// 获取第二种设置下的返回数据
		/// </summary>
		/// <returns></returns>
		public string GetSecondOptionConCatStr()
        {
			// Null means unset. Because the default is an empty string, the result is never null.
			return this.ManualInputText ?? this.ManualInputTextDefault;
        }

		/// <summary>
		/// 选项方式：自动填写 手动输入
		/// </summary>
		public BydDataSettingsFillModeType FillType { get; set; }

		/// <summary>
		/// （自动填写部分）表格名称
		/// 为null时取默认值
		/// </summary>
		public string TableName { get; set; } = null;

		/// <summary>
		/// 上面的表格名称的默认值
		/// </summary>
		public string TableNameDefault { get; set; }

		/// <summary>
		/// （自动填写部分）补充内容（可选）
		/// 为null时取默认值
		/// </summary>
		public string AdditionalContent { get; set; } = null;

		/// <summary>
		/// 上面的补充内容的默认值
		/// </summary>
		public string AdditionalContentDefault => string.Empty;

		/// <summary>
		/// （手动输入）手动输入文本
		/// 为null时取默认值
		/// </summary>
		public string ManualInputText { get; set; } = null;

		/// <summary>
		/// 上面的手动输入文本的默认值
		/// </summary>
		public string ManualInputTextDefault => string.Empty;
	}

    /// <summary>
    /// formType decides which of part name, table name and additional content
    /// GetFirstOptionConcatStr joins.
    /// </summary>
    public class BydWorkNameDataSettings: BydDataSettingsModel
    {
		/// <summary>
		/// Serialized into the JSON under this lowercase name together with the other public
		/// properties.
		/// </summary>
		public WorkNameSettingFormType formType { get; set; }

		/// <summary>
		/// （工作名称）（自动填写部分）部位的默认值
		/// </summary>
		public string PartNameDefault { get; set; }
		public string PartNameDefaultEmpty => string.Empty;

		/// <summary>
		/// Link Note that marks a cell as carrying the work-name link. It is compared ignoring
		/// case.
		/// </summary>
		private const string WORKNAME_LINKCODE = "e902";

		public override string GetFirstOptionConcatStr()
        {
			string resStr = string.Empty;
			// Example: AllForm with PartNameDefault "A", TableName null, TableNameDefault "B" and
			// AdditionalContent "C" gives "ABC". A null default adds nothing, and any formType
			// outside the three cases gives "".
			switch(formType)
            {
				case WorkNameSettingFormType.WorkNameSettingsWithAllForm:
					resStr += this.PartNameDefault ?? PartNameDefaultEmpty;
					resStr += this.TableName ?? this.TableNameDefault;
					resStr += this.AdditionalContent ?? this.AdditionalContentDefault;
					break;
				case WorkNameSettingFormType.WorkNameSettingsWithPartNameAndAdditionalContentForm:
					resStr += this.PartNameDefault ?? PartNameDefaultEmpty;
					resStr += this.AdditionalContent ?? this.AdditionalContentDefault;
					break;
				case WorkNameSettingFormType.WorkNameSettingsWithTableNameAndAdditionalContentForm:
					resStr += this.TableName ?? this.TableNameDefault;
					resStr += this.AdditionalContent ?? this.AdditionalContentDefault;
					break;
			}
			return resStr;
        }

        public override void ResaveThisBaoYanSettings2Cell(AxCell cell)
        {
			// Writes the whole object, defaults included, to the work-name variable. That variable
			// is separate from the table-name one.
			string BaoYanSettingStr = JsonConvert.SerializeObject(this);
			cell.DefineStringVar("global_BydData_Settings4_WorkName", BaoYanSettingStr);
		}

		public static BydWorkNameDataSettings GetBaoYanSettingFromCell(AxCell cell)
		{
			string BaoYanSettingStr = null;
			// Returns null when the variable is missing or empty. Malformed JSON makes
			// DeserializeObject throw instead.
			if (!cell.GetStringVar("global_BydData_Settings4_WorkName", ref BaoYanSettingStr) ||
				string.IsNullOrEmpty(BaoYanSettingStr))
				return null;

			return JsonConvert.DeserializeObject<BydWorkNameDataSettings>(BaoYanSettingStr);
		}

		/// <summary>
		/// 尝试创建一个空的BYD中工作名称设置数据模型，并返回以下信息：
		/// 如果当前cell不含BYD表格的工作联接，则返回实例为空的报验工作名称设置类ies=false
		/// 如果创建成功，则ies=true
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="bydDataSettings"></param>
		/// <returns></returns>
		public static bool CreateBydEmptyDataSettings(AxCell cell, out BydWorkNameDataSettings bydDataSettings)
		{
			bool ies = false;
			bydDataSettings = null;

			// The assignment inside the condition stores the match result in ies. When no link
			// matches, the out parameter stays null.
			if (ies = LinkUtils.GetCellLinkModels(cell).Exists(x => x.Note.Equals(WORKNAME_LINKCODE, StringComparison.OrdinalIgnoreCase)))
			{
				bydDataSettings = new BydWorkNameDataSettings()
				{
					TableName = null,
					AdditionalContent = null,
					ManualInputText = null
				};
			}

			return ies;
		}

		/// <summary>
		/// 根据fbfxNameFromInfo与partNameFromInfo返回该使用哪种窗口类型
		/// </summary>
		/// <param name="fbfxNameFromInfo"></param>
		/// <param name="partNameFromInfo"></param>
		/// <returns></returns>
		public static WorkNameSettingFormType ConfirmWorkNameSettingFormType(string fbfxNameFromInfo, string partNameFromInfo)
		{
			// An empty part name always gives the table-name form and ignores fbfxNameFromInfo. A
			// part name with an empty fbfx name gives the part-name form, and both present gives
			// the all-parts form.
			if(string.IsNullOrEmpty(partNameFromInfo))
				return WorkNameSettingFormType.WorkNameSettingsWithTableNameAndAdditionalContentForm;
			else
			{
				if (string.IsNullOrEmpty(fbfxNameFromInfo))
					return WorkNameSettingFormType.WorkNameSettingsWithPartNameAndAdditionalContentForm;
				return WorkNameSettingFormType.WorkNameSettingsWithAllForm;
			}
		}
	}

	public class BydTableNameDataSettings: BydDataSettingsModel
	{
		public TableNameSettingFormType FormType { get; set; }

		private const string TABLENAME_LINKCODE = "e901";

		/// <summary>
		/// Example: TableName null, TableNameDefault "T" and AdditionalContent "x" give "Tx". A
		/// null AdditionalContent adds nothing, and FormType is not consulted.
		/// </summary>
		public override string GetFirstOptionConcatStr() =>
			(this.TableName ?? this.TableNameDefault) + this.AdditionalContent;

        public override void ResaveThisBaoYanSettings2Cell(AxCell cell)
        {
			string BaoYanSettingStr = JsonConvert.SerializeObject(this);
			cell.DefineStringVar("global_BydData_Settings4_TableName", BaoYanSettingStr);
        }

		/// <summary>
		/// 从给定的cell取出cell中定义的存储报验数据设置数据，若cell无数据，则返回null
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public static BydTableNameDataSettings GetBaoYanSettingFromCell(AxCell cell)
		{
			string BaoYanSettingStr = null;
			if (!cell.GetStringVar("global_BydData_Settings4_TableName", ref BaoYanSettingStr) ||
				string.IsNullOrEmpty(BaoYanSettingStr))
				return null;
			
			return JsonConvert.DeserializeObject<BydTableNameDataSettings>(BaoYanSettingStr);
		}

		/// <summary>
		/// 尝试创建一个空的BYD中表格名称设置数据模型，并返回以下信息：
		/// 如果当前cell不含BYD表格的表格联接，则返回实例为空的报验表格名称设置类ies=false
		/// 如果创建成功，则ies=true
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="bydDataSettings"></param>
		/// <returns></returns>
		public static bool CreateBydEmptyDataSettings(AxCell cell, out BydTableNameDataSettings bydDataSettings)
		{
			bool ies = false;
			bydDataSettings = null;

			// Matches the table-name link code. A new object starts on the table name plus
			// additional content form with every input null.
			if (ies = LinkUtils.GetCellLinkModels(cell).Exists(x => x.Note.Equals(TABLENAME_LINKCODE, StringComparison.OrdinalIgnoreCase)))
			{
				bydDataSettings = new BydTableNameDataSettings()
				{
					FormType = TableNameSettingFormType.TableNameSettingsWithTableNameAndAdditionalContentForm,
					TableName = null,
					AdditionalContent = null,
					ManualInputText = null
				};
			}

			return ies;
		}

	}
}
