/*
 * Lets the user edit random-fill settings: decimal precision, pass-rate ranges, fill range, the
 * fail icon and the excess multiple. The constructor stores the caller's DataModel, and the Shown
 * handler copies each of its values into the controls. The OK button and the Enter key both call
 * SaveAndReturn, which reads the controls back and checks that each percent range runs from low to
 * high. It then publishes a new DataModel as Result and sets DialogResult to OK. The Cancel button
 * closes the form without touching Result, so a caller should read Result only after OK.
 */
using System;

using System.Windows.Forms;

namespace WelvoZo.Forms.Common {

/// <summary>
/// The dialog is built in the constructor, loaded in Shown and read back in SaveAndReturn, in that
/// order.
/// </summary>
public class RandomDialog : SyroRex.WinForm.Dialogs.DialogBase
{
    /// <summary>
    /// Carries the settings both ways. The dialog reads the instance passed in and builds a new one
    /// for Result, so the caller's object is never modified.
    /// </summary>
    public class DataModel
    {
        /// <summary>
        /// Maps onto the three fill-range radio buttons; any enum value other than the three
        /// handled cases shows as "全表" and comes back as All.
        /// </summary>
        public BraroRia.Formulas.RandomFillingRangeType RandomFillingRange { get; set; }
        /// <summary>
        /// Item index in QualificationRatePrecision, 0 to 3; the combo is loaded and read back even
        /// while hidden.
        /// </summary>
        public int DecimalPoint { get; set; }
        /// <summary>
        /// Item index in a four-item combo, so only 0 to 3 load; ComboBox.SelectedIndex throws for
        /// values below -1 or at 4 and above.
        /// </summary>
        public int RandomDecimalDigits { get; set; }
        public int AverageDecimalDigits { get; set; }
        /// <summary>
        /// Loaded into a NumericUpDown left at its default 0 to 100 range with no decimals.
        /// </summary>
        public int RandomLess2DecimalDigits { get; set; }
        /// <summary>
        /// Whole percent without the sign; only 100, 95, 90, 80, 70 and 0 match an item, so 85
        /// loads as the first item, 100%.
        /// </summary>
        public int RandomPassPercentStart { get; set; }
        public int RandomPassPercentEnd { get; set; }
        public int PassRateDecimalDigits { get; set; }
        /// <summary>
        /// Matches only 98, 97, 96 or 95; anything else loads as 98%.
        /// </summary>
        public int TFPrimaryProjectRandomQualifiedPercentStart { get; set; }
        public int TFPrimaryProjectRandomQualifiedPercentEnd { get; set; }
        /// <summary>
        /// Matches only whole percents from 94 down to 85; anything else loads as 94%.
        /// </summary>
        public int TFCommonProjectRandomQualifiedPercentStart { get; set; }
        public int TFCommonProjectRandomQualifiedPercentEnd { get; set; }
        /// <summary>
        /// Position among five icon items, so 0 to 4.
        /// </summary>
        public int FailNumberIcon { get; set; }

        /// <summary>
        /// Shown casts it to decimal, so it must lie inside NoPassMultipleNumUpDown's range, whose
        /// minimum is 0.1.
        /// </summary>
        public double NoPassMultiple { get; set; }
    }

    /// <summary>
    /// Read only in RandomDialog_Shown and never written back; results go to a new object in
    /// Result.
    /// </summary>
    private DataModel _data;
    private GroupBox groupBox1;
    private Label label3;
    private NumericUpDown RandomLess2DecimalDigitsNumUpDown;
    private Label label1;
    private GroupBox groupBox2;
    private Label label2;
    private GroupBox groupBox3;
    /// <summary>
    /// The three buttons share groupBox3, so checking one unchecks the others.
    /// </summary>
    public RadioButton RandomFillingRangeChangedCellsRadioButton;
    public RadioButton RandomFillingRangeSelectedCellRadioButton;
    public RadioButton RandomFillingRangeAllRadioButton;
    /// <summary>
    /// Hidden at design time and made visible by the constructor only when forNY is given.
    /// </summary>
    public GroupBox groupBox5;
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// The Shown event fires once, on first display, so the controls hold the loaded values before
    /// the user can press OK.
    /// </summary>
    private void RandomDialog_Shown(object sender, EventArgs e)
    {
        // The stored digit count is used as the item index: 0 is "整数" and 2 is "2位小数". Item order
        // must stay aligned with these values.
        RandomDecimalDigitsComboBox.SelectedIndex = _data.RandomDecimalDigits;
        // The icon is stored as its position among the five items, so reordering the items changes
        // the meaning of saved values.
        ChooseNoPassImageComboBox.SelectedIndex = _data.FailNumberIcon;
        // A value outside the control's range throws here, and every assignment below this line is
        // then skipped.
        RandomLess2DecimalDigitsNumUpDown.Value = _data.RandomLess2DecimalDigits;
        AverageNumber.Value = _data.AverageDecimalDigits;
        // The stored number is turned back into item text, for example 95 becomes "95%". It is
        // selected only if it matches an item exactly.
        RandomPassPercentStartComboBox.SelectedItem = $"{_data.RandomPassPercentStart}%";
        RandomPassPercentEndComboBox.SelectedItem = $"{_data.RandomPassPercentEnd}%";
        PassRateDecimalDigitsComboBox.SelectedIndex = _data.PassRateDecimalDigits;
        TFPrimaryProjectRandomQualifiedPercentStartComboBox.SelectedItem = $"{_data.TFPrimaryProjectRandomQualifiedPercentStart}%";
        TFPrimaryProjectRandomQualifiedPercentEndComboBox.SelectedItem = $"{_data.TFPrimaryProjectRandomQualifiedPercentEnd}%";
        TFCommonProjectRandomQualifiedPercentStartComboBox.SelectedItem = $"{_data.TFCommonProjectRandomQualifiedPercentStart}%";
        TFCommonProjectRandomQualifiedPercentEndComboBox.SelectedItem = $"{_data.TFCommonProjectRandomQualifiedPercentEnd}%";
        // This runs even while the combo is hidden, so the stored precision survives a save
        // unchanged.
        QualificationRatePrecision.SelectedIndex = _data.DecimalPoint;

        // Each pass-rate combo falls back to its first item when the stored value matched no
        // item.
        if (RandomPassPercentStartComboBox.SelectedItem == null)
        {
            RandomPassPercentStartComboBox.SelectedIndex = 0;
        }
        if (RandomPassPercentEndComboBox.SelectedItem == null)
        {
            RandomPassPercentEndComboBox.SelectedIndex = 0;
        }
        if (TFPrimaryProjectRandomQualifiedPercentStartComboBox.SelectedItem == null)
        {
            TFPrimaryProjectRandomQualifiedPercentStartComboBox.SelectedIndex = 0;
        }
        if (TFPrimaryProjectRandomQualifiedPercentEndComboBox.SelectedItem == null)
        {
            TFPrimaryProjectRandomQualifiedPercentEndComboBox.SelectedIndex = 0;
        }
        if (TFCommonProjectRandomQualifiedPercentStartComboBox.SelectedItem == null)
        {
            TFCommonProjectRandomQualifiedPercentStartComboBox.SelectedIndex = 0;
        }
        if (TFCommonProjectRandomQualifiedPercentEndComboBox.SelectedItem == null)
        {
            TFCommonProjectRandomQualifiedPercentEndComboBox.SelectedIndex = 0;
        }
        // Any other value leaves the designer default, "全表", checked.
        switch (_data.RandomFillingRange)
        {
            case BraroRia.Formulas.RandomFillingRangeType.All:
                RandomFillingRangeAllRadioButton.Checked = true;
                break;
            case BraroRia.Formulas.RandomFillingRangeType.HasValueCells:
                RandomFillingRangeChangedCellsRadioButton.Checked = true;
                break;
            case BraroRia.Formulas.RandomFillingRangeType.SelectedCells:
                RandomFillingRangeSelectedCellRadioButton.Checked = true;
                break;
        }
        // NumericUpDown throws if the value is outside its Minimum (0.1) or Maximum.
        NoPassMultipleNumUpDown.Value = (decimal)_data.NoPassMultiple;
    }

    /// <summary>
    /// Converts every control back into numbers, rejects reversed percent ranges, and only then
    /// publishes Result and closes.
    /// </summary>
    private void SaveAndReturn()
    {
        // If no radio button is checked, the range falls through to All.
        BraroRia.Formulas.RandomFillingRangeType randomFillingRange;
        if (RandomFillingRangeChangedCellsRadioButton.Checked)
        {
            randomFillingRange = BraroRia.Formulas.RandomFillingRangeType.HasValueCells;
        }
        else if (RandomFillingRangeSelectedCellRadioButton.Checked)
        {
            randomFillingRange = BraroRia.Formulas.RandomFillingRangeType.SelectedCells;
        }
        else
        {
            randomFillingRange = BraroRia.Formulas.RandomFillingRangeType.All;
        }

        int randomDecimalDigits = RandomDecimalDigitsComboBox.SelectedIndex;
        // The control shows no decimals, so the value is already whole and the conversion does not
        // change it.
        int randomLess2DecimalDigits = Convert.ToInt32(RandomLess2DecimalDigitsNumUpDown.Value);
        int averageDecimalDigits = Convert.ToInt32(AverageNumber.Value);
        // Item text is parsed back to a number after stripping the percent sign, so "90%" gives
        // 90.
        int randomPassPercentStart = Convert.ToInt32(RandomPassPercentStartComboBox.SelectedItem.ToString().TrimEnd('%'));
        int randomPassPercentEnd = Convert.ToInt32(RandomPassPercentEndComboBox.SelectedItem.ToString().TrimEnd('%'));

        int passRateDecimalDigits = PassRateDecimalDigitsComboBox.SelectedIndex;
        int primaryPercentStart = Convert.ToInt32(TFPrimaryProjectRandomQualifiedPercentStartComboBox.SelectedItem.ToString().TrimEnd('%'));
        int primaryPercentEnd = Convert.ToInt32(TFPrimaryProjectRandomQualifiedPercentEndComboBox.SelectedItem.ToString().TrimEnd('%'));
        int commonPercentStart = Convert.ToInt32(TFCommonProjectRandomQualifiedPercentStartComboBox.SelectedItem.ToString().TrimEnd('%'));
        int commonPercentEnd = Convert.ToInt32(TFCommonProjectRandomQualifiedPercentEndComboBox.SelectedItem.ToString().TrimEnd('%'));
        // Hidden controls are read too, so without forNY the precision and icon pass through as
        // loaded.
        int decimalPointGet = QualificationRatePrecision.SelectedIndex;
        int failNumberIcon = ChooseNoPassImageComboBox.SelectedIndex;
        // The decimal becomes a double, so 1.50 is stored as 1.5.
        double noPassMultiple = Convert.ToDouble(NoPassMultipleNumUpDown.Value);

        // All three checks throw before Result and DialogResult are assigned. A rejected range
        // therefore leaves the previous Result in place.
        if (randomPassPercentStart > randomPassPercentEnd)
        {
            throw new SyroRex.Exceptions.BizException("示例数合格率最大值不能小于最小值");
        }

        // Equal ends pass, so 95% to 95% is accepted as a one-value range; items are listed high
        // to low, so the top item is the largest.
        if (primaryPercentStart > primaryPercentEnd)
        {
            throw new SyroRex.Exceptions.BizException("通风与空调主控项目合格率最大值不能小于最小值");
        }

        if (commonPercentStart > commonPercentEnd)
        {
            throw new SyroRex.Exceptions.BizException("通风与空调一般项目合格率最大值不能小于最小值");
        }

        // A new object each time, so a Result the caller already holds is not altered by a later
        // save.
        Result = new DataModel
        {
            RandomFillingRange = randomFillingRange,
            RandomDecimalDigits = randomDecimalDigits,
            AverageDecimalDigits = averageDecimalDigits,
            RandomLess2DecimalDigits = randomLess2DecimalDigits,
            RandomPassPercentStart = randomPassPercentStart,
            RandomPassPercentEnd = randomPassPercentEnd,
            PassRateDecimalDigits = passRateDecimalDigits,
            TFPrimaryProjectRandomQualifiedPercentStart = primaryPercentStart,
            TFPrimaryProjectRandomQualifiedPercentEnd = primaryPercentEnd,
            TFCommonProjectRandomQualifiedPercentStart = commonPercentStart,
            TFCommonProjectRandomQualifiedPercentEnd = commonPercentEnd,
            DecimalPoint = decimalPointGet,
            FailNumberIcon = failNumberIcon,
            NoPassMultiple = noPassMultiple
        };
        // Setting DialogResult closes a modal form with OK.
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// OkButton has no DialogResult of its own, unlike btnCancel, so the form stays open unless
    /// SaveAndReturn reaches its last line.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
        SaveAndReturn();
    }


    /// <summary>
    /// InitializeComponent must run first because the visibility lines below touch the controls it
    /// creates.
    /// </summary>
    public RandomDialog(DataModel data, string forNY = null)
    {
        InitializeComponent();
        // RandomDialog_Shown reads every field of this object, so it must be set before the form
        // is shown.
        _data = data;
        // Only whether forNY is null is checked; its text is never read. A non-null value reveals
        // the precision, icon and icon-group controls that start hidden.
        if (forNY != null)
        { 
            QualificationRatePrecision.Visible = true;
            label10.Visible = true;
            ChooseNoPassImageComboBox.Visible = true;
            label11.Visible = true;
            // label11 and the icon combo sit inside groupBox5, so they stay out of view until the
            // group itself is shown.
            groupBox5.Visible = true;
        }
    }

    /// <summary>
    /// Null until SaveAndReturn gets past the range checks.
    /// </summary>
    public DataModel Result { get; private set; }


    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // InitializeComponent never assigns components, so it stays null and only base.Dispose
        // releases the controls.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        groupBox1 = new GroupBox();
        label3 = new Label();
        RandomLess2DecimalDigitsNumUpDown = new NumericUpDown();
        RandomDecimalDigitsComboBox = new ComboBox();
        label1 = new Label();
        ChooseNoPassImageComboBox = new ComboBox();
        groupBox2 = new GroupBox();
        label5 = new Label();
        RandomPassPercentEndComboBox = new ComboBox();
        PassRateDecimalDigitsComboBox = new ComboBox();
        label4 = new Label();
        RandomPassPercentStartComboBox = new ComboBox();
        label2 = new Label();
        label10 = new Label();
        QualificationRatePrecision = new ComboBox();
        label11 = new Label();
        groupBox3 = new GroupBox();
        RandomFillingRangeChangedCellsRadioButton = new RadioButton();
        RandomFillingRangeSelectedCellRadioButton = new RadioButton();
        RandomFillingRangeAllRadioButton = new RadioButton();
        btnCancel = new Button();
        OkButton = new Button();
        groupBox4 = new GroupBox();
        label7 = new Label();
        TFCommonProjectRandomQualifiedPercentEndComboBox = new ComboBox();
        TFCommonProjectRandomQualifiedPercentStartComboBox = new ComboBox();
        label9 = new Label();
        label6 = new Label();
        TFPrimaryProjectRandomQualifiedPercentEndComboBox = new ComboBox();
        TFPrimaryProjectRandomQualifiedPercentStartComboBox = new ComboBox();
        label8 = new Label();
        groupBox5 = new GroupBox();
        groupBox6 = new GroupBox();
        label12 = new Label();
        NoPassMultipleNumUpDown = new NumericUpDown();
        label13 = new Label();
        AverageNumber = new NumericUpDown();
        groupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)RandomLess2DecimalDigitsNumUpDown).BeginInit();
        groupBox2.SuspendLayout();
        groupBox3.SuspendLayout();
        groupBox4.SuspendLayout();
        groupBox5.SuspendLayout();
        groupBox6.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)NoPassMultipleNumUpDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)AverageNumber).BeginInit();
        SuspendLayout();
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(label13);
        groupBox1.Controls.Add(AverageNumber);
        groupBox1.Controls.Add(label3);
        groupBox1.Controls.Add(RandomLess2DecimalDigitsNumUpDown);
        groupBox1.Controls.Add(RandomDecimalDigitsComboBox);
        groupBox1.Controls.Add(label1);
        groupBox1.Location = new System.Drawing.Point(20, 10);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(317, 101);
        groupBox1.TabIndex = 5;
        groupBox1.TabStop = false;
        groupBox1.Text = "小数点位数";
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new System.Drawing.Point(11, 47);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(167, 12);
        label3.TabIndex = 3;
        label3.Text = "示例数值小于2评定时为小数：";
        // 
        // RandomLess2DecimalDigitsNumUpDown
        // 
        RandomLess2DecimalDigitsNumUpDown.Location = new System.Drawing.Point(183, 43);
        RandomLess2DecimalDigitsNumUpDown.Name = "RandomLess2DecimalDigitsNumUpDown";
        RandomLess2DecimalDigitsNumUpDown.Size = new System.Drawing.Size(128, 21);
        RandomLess2DecimalDigitsNumUpDown.TabIndex = 2;
        // 
        // RandomDecimalDigitsComboBox
        // 
        RandomDecimalDigitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        RandomDecimalDigitsComboBox.FormattingEnabled = true;
        RandomDecimalDigitsComboBox.Items.AddRange(new object[] { "整数", "1位小数", "2位小数", "3位小数" });
        RandomDecimalDigitsComboBox.Location = new System.Drawing.Point(183, 17);
        RandomDecimalDigitsComboBox.Name = "RandomDecimalDigitsComboBox";
        RandomDecimalDigitsComboBox.Size = new System.Drawing.Size(128, 20);
        RandomDecimalDigitsComboBox.TabIndex = 1;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(11, 22);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(161, 12);
        label1.TabIndex = 0;
        label1.Text = "量测项目示例数填写精确度：";
        // 
        // ChooseNoPassImageComboBox
        // 
        ChooseNoPassImageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        ChooseNoPassImageComboBox.FormattingEnabled = true;
        ChooseNoPassImageComboBox.Items.AddRange(new object[] { "三角形", "圆形", "方形", "空白", "默认" });
        ChooseNoPassImageComboBox.Location = new System.Drawing.Point(120, 17);
        ChooseNoPassImageComboBox.Name = "ChooseNoPassImageComboBox";
        ChooseNoPassImageComboBox.Size = new System.Drawing.Size(121, 20);
        ChooseNoPassImageComboBox.TabIndex = 10;
        ChooseNoPassImageComboBox.Visible = false;
        // 
        // groupBox2
        // 
        groupBox2.Controls.Add(label5);
        groupBox2.Controls.Add(RandomPassPercentEndComboBox);
        groupBox2.Controls.Add(PassRateDecimalDigitsComboBox);
        groupBox2.Controls.Add(label4);
        groupBox2.Controls.Add(RandomPassPercentStartComboBox);
        groupBox2.Controls.Add(label2);
        groupBox2.Controls.Add(label10);
        groupBox2.Controls.Add(QualificationRatePrecision);
        groupBox2.Location = new System.Drawing.Point(20, 117);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new System.Drawing.Size(318, 112);
        groupBox2.TabIndex = 6;
        groupBox2.TabStop = false;
        groupBox2.Text = "合格率";
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Location = new System.Drawing.Point(239, 23);
        label5.Name = "label5";
        label5.Size = new System.Drawing.Size(17, 12);
        label5.TabIndex = 7;
        label5.Text = "到";
        // 
        // RandomPassPercentEndComboBox
        // 
        RandomPassPercentEndComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        RandomPassPercentEndComboBox.FormattingEnabled = true;
        RandomPassPercentEndComboBox.Items.AddRange(new object[] { "100%", "95%", "90%", "80%", "70%", "0%" });
        RandomPassPercentEndComboBox.Location = new System.Drawing.Point(259, 20);
        RandomPassPercentEndComboBox.Name = "RandomPassPercentEndComboBox";
        RandomPassPercentEndComboBox.Size = new System.Drawing.Size(50, 20);
        RandomPassPercentEndComboBox.TabIndex = 6;
        // 
        // PassRateDecimalDigitsComboBox
        // 
        PassRateDecimalDigitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        PassRateDecimalDigitsComboBox.FormattingEnabled = true;
        PassRateDecimalDigitsComboBox.Items.AddRange(new object[] { "整数", "1位小数", "2位小数", "3位小数" });
        PassRateDecimalDigitsComboBox.Location = new System.Drawing.Point(183, 47);
        PassRateDecimalDigitsComboBox.Name = "PassRateDecimalDigitsComboBox";
        PassRateDecimalDigitsComboBox.Size = new System.Drawing.Size(128, 20);
        PassRateDecimalDigitsComboBox.TabIndex = 3;
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new System.Drawing.Point(11, 50);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(113, 12);
        label4.TabIndex = 2;
        label4.Text = "平均合格率精确度：";
        // 
        // RandomPassPercentStartComboBox
        // 
        RandomPassPercentStartComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        RandomPassPercentStartComboBox.FormattingEnabled = true;
        RandomPassPercentStartComboBox.Items.AddRange(new object[] { "100%", "95%", "90%", "80%", "70%", "0%" });
        RandomPassPercentStartComboBox.Location = new System.Drawing.Point(183, 20);
        RandomPassPercentStartComboBox.Name = "RandomPassPercentStartComboBox";
        RandomPassPercentStartComboBox.Size = new System.Drawing.Size(50, 20);
        RandomPassPercentStartComboBox.TabIndex = 0;
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(11, 24);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(161, 12);
        label2.TabIndex = 0;
        label2.Text = "一般项目示例数填写合格率：";
        // 
        // label10
        // 
        label10.AutoSize = true;
        label10.Location = new System.Drawing.Point(12, 85);
        label10.Name = "label10";
        label10.Size = new System.Drawing.Size(89, 12);
        label10.TabIndex = 9;
        label10.Text = "合格率精度确定";
        label10.Visible = false;
        // 
        // QualificationRatePrecision
        // 
        QualificationRatePrecision.DropDownStyle = ComboBoxStyle.DropDownList;
        QualificationRatePrecision.FormattingEnabled = true;
        QualificationRatePrecision.Items.AddRange(new object[] { "整数", "1位小数", "2位小数", "3位小数" });
        QualificationRatePrecision.Location = new System.Drawing.Point(183, 77);
        QualificationRatePrecision.Name = "QualificationRatePrecision";
        QualificationRatePrecision.Size = new System.Drawing.Size(128, 20);
        QualificationRatePrecision.TabIndex = 0;
        QualificationRatePrecision.Visible = false;
        // 
        // label11
        // 
        label11.AutoSize = true;
        label11.Location = new System.Drawing.Point(11, 22);
        label11.Name = "label11";
        label11.Size = new System.Drawing.Size(89, 12);
        label11.TabIndex = 9;
        label11.Text = "不合格图标选择";
        label11.Visible = false;
        // 
        // groupBox3
        // 
        groupBox3.Controls.Add(RandomFillingRangeChangedCellsRadioButton);
        groupBox3.Controls.Add(RandomFillingRangeSelectedCellRadioButton);
        groupBox3.Controls.Add(RandomFillingRangeAllRadioButton);
        groupBox3.Location = new System.Drawing.Point(20, 325);
        groupBox3.Name = "groupBox3";
        groupBox3.Size = new System.Drawing.Size(317, 91);
        groupBox3.TabIndex = 7;
        groupBox3.TabStop = false;
        groupBox3.Text = "填写范围";
        // 
        // RandomFillingRangeChangedCellsRadioButton
        // 
        RandomFillingRangeChangedCellsRadioButton.AutoSize = true;
        RandomFillingRangeChangedCellsRadioButton.Location = new System.Drawing.Point(17, 67);
        RandomFillingRangeChangedCellsRadioButton.Name = "RandomFillingRangeChangedCellsRadioButton";
        RandomFillingRangeChangedCellsRadioButton.Size = new System.Drawing.Size(143, 16);
        RandomFillingRangeChangedCellsRadioButton.TabIndex = 0;
        RandomFillingRangeChangedCellsRadioButton.Text = "只改变填写过的单元格";
        RandomFillingRangeChangedCellsRadioButton.UseVisualStyleBackColor = true;
        // 
        // RandomFillingRangeSelectedCellRadioButton
        // 
        RandomFillingRangeSelectedCellRadioButton.AutoSize = true;
        RandomFillingRangeSelectedCellRadioButton.Location = new System.Drawing.Point(17, 45);
        RandomFillingRangeSelectedCellRadioButton.Name = "RandomFillingRangeSelectedCellRadioButton";
        RandomFillingRangeSelectedCellRadioButton.Size = new System.Drawing.Size(95, 16);
        RandomFillingRangeSelectedCellRadioButton.TabIndex = 0;
        RandomFillingRangeSelectedCellRadioButton.Text = "选定的单元格";
        RandomFillingRangeSelectedCellRadioButton.UseVisualStyleBackColor = true;
        // 
        // RandomFillingRangeAllRadioButton
        // 
        RandomFillingRangeAllRadioButton.AutoSize = true;
        RandomFillingRangeAllRadioButton.Checked = true;
        RandomFillingRangeAllRadioButton.Location = new System.Drawing.Point(17, 23);
        RandomFillingRangeAllRadioButton.Name = "RandomFillingRangeAllRadioButton";
        RandomFillingRangeAllRadioButton.Size = new System.Drawing.Size(47, 16);
        RandomFillingRangeAllRadioButton.TabIndex = 0;
        RandomFillingRangeAllRadioButton.TabStop = true;
        RandomFillingRangeAllRadioButton.Text = "全表";
        RandomFillingRangeAllRadioButton.UseVisualStyleBackColor = true;
        // 
        // btnCancel
        // 
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new System.Drawing.Point(171, 422);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(80, 25);
        btnCancel.TabIndex = 8;
        btnCancel.Text = "取消";
        btnCancel.UseVisualStyleBackColor = true;
        // 
        // OkButton
        // 
        OkButton.Location = new System.Drawing.Point(85, 422);
        OkButton.Name = "OkButton";
        OkButton.Size = new System.Drawing.Size(80, 25);
        OkButton.TabIndex = 9;
        OkButton.Text = "确定";
        OkButton.UseVisualStyleBackColor = true;
        OkButton.Click += OkButton_Click;
        // 
        // groupBox4
        // 
        groupBox4.Controls.Add(label7);
        groupBox4.Controls.Add(TFCommonProjectRandomQualifiedPercentEndComboBox);
        groupBox4.Controls.Add(TFCommonProjectRandomQualifiedPercentStartComboBox);
        groupBox4.Controls.Add(label9);
        groupBox4.Controls.Add(label6);
        groupBox4.Controls.Add(TFPrimaryProjectRandomQualifiedPercentEndComboBox);
        groupBox4.Controls.Add(TFPrimaryProjectRandomQualifiedPercentStartComboBox);
        groupBox4.Controls.Add(label8);
        groupBox4.Location = new System.Drawing.Point(21, 235);
        groupBox4.Name = "groupBox4";
        groupBox4.Size = new System.Drawing.Size(317, 84);
        groupBox4.TabIndex = 10;
        groupBox4.TabStop = false;
        groupBox4.Text = "通风与空调合格率";
        // 
        // label7
        // 
        label7.AutoSize = true;
        label7.Location = new System.Drawing.Point(239, 51);
        label7.Name = "label7";
        label7.Size = new System.Drawing.Size(17, 12);
        label7.TabIndex = 11;
        label7.Text = "到";
        // 
        // TFCommonProjectRandomQualifiedPercentEndComboBox
        // 
        TFCommonProjectRandomQualifiedPercentEndComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        TFCommonProjectRandomQualifiedPercentEndComboBox.FormattingEnabled = true;
        TFCommonProjectRandomQualifiedPercentEndComboBox.Items.AddRange(new object[] { "94%", "93%", "92%", "91%", "90%", "89%", "88%", "87%", "86%", "85%" });
        TFCommonProjectRandomQualifiedPercentEndComboBox.Location = new System.Drawing.Point(259, 48);
        TFCommonProjectRandomQualifiedPercentEndComboBox.Name = "TFCommonProjectRandomQualifiedPercentEndComboBox";
        TFCommonProjectRandomQualifiedPercentEndComboBox.Size = new System.Drawing.Size(50, 20);
        TFCommonProjectRandomQualifiedPercentEndComboBox.TabIndex = 10;
        // 
        // TFCommonProjectRandomQualifiedPercentStartComboBox
        // 
        TFCommonProjectRandomQualifiedPercentStartComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        TFCommonProjectRandomQualifiedPercentStartComboBox.FormattingEnabled = true;
        TFCommonProjectRandomQualifiedPercentStartComboBox.Items.AddRange(new object[] { "94%", "93%", "92%", "91%", "90%", "89%", "88%", "87%", "86%", "85%" });
        TFCommonProjectRandomQualifiedPercentStartComboBox.Location = new System.Drawing.Point(183, 48);
        TFCommonProjectRandomQualifiedPercentStartComboBox.Name = "TFCommonProjectRandomQualifiedPercentStartComboBox";
        TFCommonProjectRandomQualifiedPercentStartComboBox.Size = new System.Drawing.Size(50, 20);
        TFCommonProjectRandomQualifiedPercentStartComboBox.TabIndex = 8;
        // 
        // label9
        // 
        label9.AutoSize = true;
        label9.Location = new System.Drawing.Point(11, 52);
        label9.Name = "label9";
        label9.Size = new System.Drawing.Size(101, 12);
        label9.TabIndex = 9;
        label9.Text = "一般项目合格率：";
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new System.Drawing.Point(239, 23);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(17, 12);
        label6.TabIndex = 7;
        label6.Text = "到";
        // 
        // TFPrimaryProjectRandomQualifiedPercentEndComboBox
        // 
        TFPrimaryProjectRandomQualifiedPercentEndComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        TFPrimaryProjectRandomQualifiedPercentEndComboBox.FormattingEnabled = true;
        TFPrimaryProjectRandomQualifiedPercentEndComboBox.Items.AddRange(new object[] { "98%", "97%", "96%", "95%" });
        TFPrimaryProjectRandomQualifiedPercentEndComboBox.Location = new System.Drawing.Point(259, 20);
        TFPrimaryProjectRandomQualifiedPercentEndComboBox.Name = "TFPrimaryProjectRandomQualifiedPercentEndComboBox";
        TFPrimaryProjectRandomQualifiedPercentEndComboBox.Size = new System.Drawing.Size(50, 20);
        TFPrimaryProjectRandomQualifiedPercentEndComboBox.TabIndex = 6;
        // 
        // TFPrimaryProjectRandomQualifiedPercentStartComboBox
        // 
        TFPrimaryProjectRandomQualifiedPercentStartComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        TFPrimaryProjectRandomQualifiedPercentStartComboBox.FormattingEnabled = true;
        TFPrimaryProjectRandomQualifiedPercentStartComboBox.Items.AddRange(new object[] { "98%", "97%", "96%", "95%" });
        TFPrimaryProjectRandomQualifiedPercentStartComboBox.Location = new System.Drawing.Point(183, 20);
        TFPrimaryProjectRandomQualifiedPercentStartComboBox.Name = "TFPrimaryProjectRandomQualifiedPercentStartComboBox";
        TFPrimaryProjectRandomQualifiedPercentStartComboBox.Size = new System.Drawing.Size(50, 20);
        TFPrimaryProjectRandomQualifiedPercentStartComboBox.TabIndex = 0;
        // 
        // label8
        // 
        label8.AutoSize = true;
        label8.Location = new System.Drawing.Point(11, 24);
        label8.Name = "label8";
        label8.Size = new System.Drawing.Size(101, 12);
        label8.TabIndex = 0;
        label8.Text = "主控项目合格率：";
        // 
        // groupBox5
        // 
        groupBox5.Controls.Add(label11);
        groupBox5.Controls.Add(ChooseNoPassImageComboBox);
        groupBox5.Location = new System.Drawing.Point(366, 10);
        groupBox5.Name = "groupBox5";
        groupBox5.Size = new System.Drawing.Size(271, 59);
        groupBox5.TabIndex = 5;
        groupBox5.TabStop = false;
        groupBox5.Text = "不合格图标";
        groupBox5.Visible = false;
        // 
        // groupBox6
        // 
        groupBox6.Controls.Add(label12);
        groupBox6.Controls.Add(NoPassMultipleNumUpDown);
        groupBox6.Location = new System.Drawing.Point(366, 75);
        groupBox6.Name = "groupBox6";
        groupBox6.Size = new System.Drawing.Size(271, 65);
        groupBox6.TabIndex = 11;
        groupBox6.TabStop = false;
        groupBox6.Text = "超标倍数";
        // 
        // label12
        // 
        label12.AutoSize = true;
        label12.Location = new System.Drawing.Point(11, 24);
        label12.Name = "label12";
        label12.Size = new System.Drawing.Size(101, 12);
        label12.TabIndex = 3;
        label12.Text = "不合格超标倍数：";
        // 
        // NoPassMultipleNumUpDown
        // 
        NoPassMultipleNumUpDown.DecimalPlaces = 2;
        NoPassMultipleNumUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        NoPassMultipleNumUpDown.Location = new System.Drawing.Point(120, 20);
        NoPassMultipleNumUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
        NoPassMultipleNumUpDown.Name = "NoPassMultipleNumUpDown";
        NoPassMultipleNumUpDown.Size = new System.Drawing.Size(121, 21);
        NoPassMultipleNumUpDown.TabIndex = 2;
        NoPassMultipleNumUpDown.Value = new decimal(new int[] { 15, 0, 0, 65536 });
        // 
        // label13
        // 
        label13.AutoSize = true;
        label13.Location = new System.Drawing.Point(10, 74);
        label13.Name = "label13";
        label13.Size = new System.Drawing.Size(125, 12);
        label13.TabIndex = 5;
        label13.Text = "报告单平均值小数位：";
        // 
        // AverageNumber
        // 
        AverageNumber.Location = new System.Drawing.Point(182, 70);
        AverageNumber.Name = "AverageNumber";
        AverageNumber.Size = new System.Drawing.Size(128, 21);
        AverageNumber.TabIndex = 4;
        AverageNumber.Value = new decimal(new int[] { 2, 0, 0, 0 });
        // 
        // RandomDialog
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(660, 463);
        Controls.Add(groupBox6);
        Controls.Add(groupBox4);
        Controls.Add(groupBox1);
        Controls.Add(groupBox2);
        Controls.Add(groupBox3);
        Controls.Add(btnCancel);
        Controls.Add(groupBox5);
        Controls.Add(OkButton);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "RandomDialog";
        ShowIcon = false;
        Text = "示例数设定";
        Shown += RandomDialog_Shown;
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)RandomLess2DecimalDigitsNumUpDown).EndInit();
        groupBox2.ResumeLayout(false);
        groupBox2.PerformLayout();
        groupBox3.ResumeLayout(false);
        groupBox3.PerformLayout();
        groupBox4.ResumeLayout(false);
        groupBox4.PerformLayout();
        groupBox5.ResumeLayout(false);
        groupBox5.PerformLayout();
        groupBox6.ResumeLayout(false);
        groupBox6.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)NoPassMultipleNumUpDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)AverageNumber).EndInit();
        ResumeLayout(false);
    }

    #endregion
    private Label label6;
    private ComboBox TFPrimaryProjectRandomQualifiedPercentEndComboBox;
    private ComboBox TFPrimaryProjectRandomQualifiedPercentStartComboBox;
    private Label label8;
    private Label label7;
    private ComboBox TFCommonProjectRandomQualifiedPercentEndComboBox;
    private ComboBox TFCommonProjectRandomQualifiedPercentStartComboBox;
    private Label label9;
    private Label label10;
    private Button btnCancel;
    private Button OkButton;
    private Label label4;
    private ComboBox RandomDecimalDigitsComboBox;
    private ComboBox PassRateDecimalDigitsComboBox;
    /// <summary>
    /// Its five items are fixed, and their order decides what a stored FailNumberIcon means.
    /// </summary>
    private ComboBox ChooseNoPassImageComboBox;
    private Label label5;
    private ComboBox RandomPassPercentEndComboBox;
    private ComboBox QualificationRatePrecision;
    private ComboBox RandomPassPercentStartComboBox;
    private Label label11;
    private GroupBox groupBox4;
    private GroupBox groupBox6;
    private Label label12;
    /// <summary>
    /// It shows two decimal places, steps by 0.1, has a floor of 0.1 and keeps the default maximum.
    /// </summary>
    private NumericUpDown NoPassMultipleNumUpDown;

    /// <summary>
    /// The Enter key goes through the same validation and result path as the OK button.
    /// </summary>
    protected override void EnterHandler()
    {
        SaveAndReturn();
    }
    private Label label13;
    /// <summary>
    /// Starts at 2 from the designer, but Shown overwrites that with AverageDecimalDigits before
    /// the user sees it.
    /// </summary>
    private NumericUpDown AverageNumber;
}
}
