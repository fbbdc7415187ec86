// Stand-in for the check-box and radio-button groups of the SunnyUI package, which cannot be had here.
// A group box that shows one box per item of Items.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    /// <summary>
    /// Check-box and radio-button groups add one WinForms box per entry of Items to a filling flow
    /// panel, at that entry's index. All check state lives in those boxes, which the index-based
    /// get, set, SelectAll and SelectedIndex members read or write. A SelectedIndex that matches no
    /// box unchecks every radio button.
    /// </summary>
    public abstract class UIItemsGroup : UIGroupBox
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };

        protected UIItemsGroup()
        {
            Items = new ItemCollection(this);
            Controls.Add(panel);
        }

        public ItemCollection Items { get; }

        protected abstract ButtonBase CreateBox(object item);

        protected ButtonBase Box(int index)
        {
            return (ButtonBase)panel.Controls[index];
        }

        public class ItemCollection : Collection<object>
        {
            private readonly UIItemsGroup owner;

            internal ItemCollection(UIItemsGroup owner)
            {
                this.owner = owner;
            }

            public void AddRange(object[] items)
            {
                foreach (object item in items)
                    Add(item);
            }

            protected override void InsertItem(int index, object item)
            {
                base.InsertItem(index, item);
                ButtonBase box = owner.CreateBox(item);
                box.Text = item.ToString();
                box.AutoSize = true;
                owner.panel.Controls.Add(box);
                owner.panel.Controls.SetChildIndex(box, index);
            }
        }
    }

    public class UICheckBoxGroup : UIItemsGroup
    {
        protected override ButtonBase CreateBox(object item)
        {
            return new CheckBox();
        }

        public bool GetItemCheckState(int index)
        {
            return ((CheckBox)Box(index)).Checked;
        }

        public void SetItemCheckState(int index, bool check)
        {
            ((CheckBox)Box(index)).Checked = check;
        }

        public void SelectAll()
        {
            for (int i = 0; i < Items.Count; i++)
                SetItemCheckState(i, true);
        }
    }

    public class UIRadioButtonGroup : UIItemsGroup
    {
        protected override ButtonBase CreateBox(object item)
        {
            return new RadioButton();
        }

        // The index of the checked button, -1 when none is checked.
        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < Items.Count; i++)
                    if (((RadioButton)Box(i)).Checked)
                        return i;
                return -1;
            }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                    ((RadioButton)Box(i)).Checked = i == value;
            }
        }
    }
}
