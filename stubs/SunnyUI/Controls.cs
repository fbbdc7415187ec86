// Stand-in for the Sunny.UI controls of the SunnyUI package, which cannot be had here.
// Each control is its nearest WinForms control plus only the members this project sets or reads.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    /// <summary>
    /// Each Sunny.UI control here is its nearest WinForms control plus properties that only store
    /// what is set, with no effect on drawing or layout. UIDatetimePicker fixes its format to
    /// yyyy-MM-dd HH:mm:ss. StripeOddColor is the grid's alternating-row back colour. Setting a
    /// grid's SelectedIndex outside its rows clears the current cell.
    /// </summary>
    public class UIForm : Form { }

    public class UIPanel : Panel
    {
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIGroupBox : GroupBox
    {
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIButton : Button
    {
        public Font TipsFont { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UISymbolButton : Button { }

    public class UILabel : Label { }

    public class UITabControl : TabControl { }

    public class UIContextMenuStrip : ContextMenuStrip
    {
        public UIContextMenuStrip() { }

        public UIContextMenuStrip(IContainer container) : base(container) { }
    }

    public class UIRichTextBox : RichTextBox { }

    public class UITextBox : TextBox
    {
        public bool ShowText { get; set; }
        public string Watermark { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIComboBox : ComboBox
    {
        public Color FillColor { get; set; }
        public int FilterMaxCount { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIDatetimePicker : DateTimePicker
    {
        // Text reads "yyyy-MM-dd HH:mm:ss": the designers set it so and the queries put it into SQL.
        public UIDatetimePicker()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "yyyy-MM-dd HH:mm:ss";
        }

        public Color FillColor { get; set; }
        public int MaxLength { get; set; }
        public int SymbolDropDown { get; set; }
        public int SymbolNormal { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIDataGridView : DataGridView
    {
        public Color StripeOddColor
        {
            get { return AlternatingRowsDefaultCellStyle.BackColor; }
            set { AlternatingRowsDefaultCellStyle.BackColor = value; }
        }

        public Rectangle ZoomScaleRect { get; set; }

        // The index of the current row, -1 when there is none; setting it moves the current row.
        public int SelectedIndex
        {
            get { return CurrentRow == null ? -1 : CurrentRow.Index; }
            set
            {
                if (value < 0 || value >= Rows.Count)
                {
                    CurrentCell = null;
                    return;
                }
                foreach (DataGridViewColumn column in Columns)
                    if (column.Visible)
                    {
                        CurrentCell = Rows[value].Cells[column.Index];
                        return;
                    }
            }
        }
    }

    public class UIDataGridViewFooter : Panel { }

    public class UIPagination : Panel
    {
        public int PagerCount { get; set; }
        public ToolStripStatusLabelBorderSides RectSides { get; set; }
        public bool ShowJumpButton { get; set; }
        public bool ShowText { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }
}
