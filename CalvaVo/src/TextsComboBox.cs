using System.Drawing;
using System.Windows.Forms;

namespace CalvaVo
{
    // The main window's custom control with a caption (Texts) shown in place of the selected item's text;
    // setting the caption leaves the selection (and its SelectedIndexChanged handlers) alone.
    internal class TextsComboBox : ComboBox
    {
        private string texts;

        public TextsComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public string Texts
        {
            get { return texts; }
            set { texts = value; Invalidate(); }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            string text = (e.State & DrawItemState.ComboBoxEdit) != 0 && texts != null ? texts : e.Index >= 0 ? GetItemText(Items[e.Index]) : texts;
            TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }
}
