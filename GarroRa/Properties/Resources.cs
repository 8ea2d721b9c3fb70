using System.Drawing;

namespace NYCCPApp.Properties
{
    /// <summary>
    /// 程序的图片和数据资源，按设计器生成的资源类的样式提供静态属性。图片是代码中生成的空白占位图
    /// （16x16 透明），gctz 是一份只有一页空表的表格文件。
    /// </summary>
    internal class Resources
    {
        private const int ImageSize = 16;

        internal static Bitmap account_tree => CreateBlankImage();

        internal static Bitmap add => CreateBlankImage();

        internal static Bitmap add_notes => CreateBlankImage();

        internal static Bitmap approval => CreateBlankImage();

        internal static Bitmap arrow_back => CreateBlankImage();

        internal static Bitmap arrow_downward => CreateBlankImage();

        internal static Bitmap arrow_forward => CreateBlankImage();

        internal static Bitmap arrow_upward => CreateBlankImage();

        internal static Bitmap article => CreateBlankImage();

        internal static Bitmap calendar_today => CreateBlankImage();

        internal static Bitmap checklist_rtl => CreateBlankImage();

        internal static Bitmap collapse_all => CreateBlankImage();

        internal static Bitmap content_copy => CreateBlankImage();

        internal static Bitmap content_cut => CreateBlankImage();

        internal static Bitmap content_paste => CreateBlankImage();

        internal static Bitmap create_new_folder => CreateBlankImage();

        internal static Bitmap data_check => CreateBlankImage();

        internal static Bitmap database => CreateBlankImage();

        internal static Bitmap date_range => CreateBlankImage();

        internal static Bitmap delete => CreateBlankImage();

        internal static Bitmap design_services => CreateBlankImage();

        internal static Bitmap download_2 => CreateBlankImage();

        internal static Bitmap edit => CreateBlankImage();

        internal static Bitmap edit_note => CreateBlankImage();

        internal static Bitmap expand_all => CreateBlankImage();

        internal static Bitmap format_list_numbered => CreateBlankImage();

        internal static Bitmap heli => CreateBlankImage();

        internal static Bitmap input => CreateBlankImage();

        internal static Bitmap library_add => CreateBlankImage();

        internal static Bitmap picture_as_pdf => CreateBlankImage();

        internal static Bitmap print => CreateBlankImage();

        internal static Bitmap read_more => CreateBlankImage();

        internal static Bitmap remove => CreateBlankImage();

        internal static Bitmap search => CreateBlankImage();

        internal static Bitmap search2 => CreateBlankImage();

        internal static Bitmap send => CreateBlankImage();

        internal static Bitmap share_windows => CreateBlankImage();

        internal static Bitmap source_notes => CreateBlankImage();

        internal static Bitmap swap_vert => CreateBlankImage();

        internal static Bitmap table => CreateBlankImage();

        internal static Bitmap text_ad => CreateBlankImage();

        internal static Bitmap top_panel_open => CreateBlankImage();

        internal static Bitmap yinbi => CreateBlankImage();

        /// <summary>
        /// 工程统计表格模板（表格控件的保存格式）：一页台账，第 3 到 12 行各一条，
        /// 五列分别是区域变量 台账序号[]、台账资料类别[]、台账部位名称[]、台账日期[]、台账编号[]
        /// </summary>
        internal static byte[] gctz => System.Text.Encoding.UTF8.GetBytes("CellStandIn-Document 1\ndoc\nfont\t宋体\ncolor\t0\ncolor\t16777215\n"
            + "var\tName=台账序号[]\tType=3\tCol1=1\tRow1=3\tCol2=1\tRow2=12\n"
            + "var\tName=台账资料类别[]\tType=3\tCol1=2\tRow1=3\tCol2=2\tRow2=12\n"
            + "var\tName=台账部位名称[]\tType=3\tCol1=3\tRow1=3\tCol2=3\tRow2=12\n"
            + "var\tName=台账日期[]\tType=3\tCol1=4\tRow1=3\tCol2=4\tRow2=12\n"
            + "var\tName=台账编号[]\tType=3\tCol1=5\tRow1=3\tCol2=5\tRow2=12\n"
            + "sheet\tLabel=Sheet1\tCols=6\tRows=13\n"
            + "cell\t1\t1\tText=工程资料台账\n"
            + "cell\t1\t2\tText=序号\ncell\t2\t2\tText=资料类别\ncell\t3\t2\tText=部位名称\ncell\t4\t2\tText=日期\ncell\t5\t2\tText=编号\n");

        /// <summary>
        /// 公路报告单附页表格模板（表格控件的保存格式，一页空表）
        /// </summary>
        internal static byte[] gonglu_baogaodang_sub_page => System.Text.Encoding.UTF8.GetBytes("CellStandIn-Document 1\ndoc\nfont\t宋体\ncolor\t0\ncolor\t16777215\nsheet\tLabel=Sheet1\n");

        private static Bitmap CreateBlankImage()
        {
            // A new Bitmap is fully transparent.
            return new Bitmap(ImageSize, ImageSize);
        }
    }
}
