using System.Windows.Forms;

namespace LanroVel.Forms.MarkControl
{
    /// <summary>A caption above an input box.</summary>
    public class LabelControl<TBox> : UserControl where TBox : Control, new()
    {
        public readonly Label Label = new Label { Dock = DockStyle.Top, AutoSize = true };
        public readonly TBox Box = new TBox { Dock = DockStyle.Top };

        public LabelControl()
        {
            // Docking runs from the last control added, so the caption goes in last to sit on top.
            Controls.Add(Box);
            Controls.Add(Label);
        }
    }

    /// <summary>A caption above a text box.</summary>
    public class LabelBox : LabelControl<TextBox>
    {
    }

    /// <summary>A caption above a drop-down list.</summary>
    public class LabelComboBox : LabelControl<ComboBox>
    {
        public LabelComboBox()
        {
            Box.DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }
}
