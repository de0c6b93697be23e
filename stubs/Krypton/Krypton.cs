// Stand-in for ComponentFactory.Krypton.Toolkit, which no package registry here serves:
// the two Krypton controls that MForm uses, on plain Windows Forms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteMode
    {
        Global,
        Office2010Black
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }

    public class KryptonButton : Button
    {
        private PaletteMode paletteMode = PaletteMode.Global;

        public KryptonButton()
        {
            Values = new ButtonValues(this);
        }

        public ButtonValues Values { get; private set; }

        // Office2010Black shows the button dark, Global as usual.
        public PaletteMode PaletteMode
        {
            get { return paletteMode; }
            set
            {
                paletteMode = value;
                bool dark = value == PaletteMode.Office2010Black;
                // Office2010Black here only sets fixed back and fore colours on a plain Button,
                // unlike Krypton, which draws the button from that palette.
                BackColor = dark ? Color.FromArgb(45, 45, 48) : SystemColors.Control;
                ForeColor = dark ? Color.White : SystemColors.ControlText;
                UseVisualStyleBackColor = !dark;
            }
        }
    }

    public class ButtonValues
    {
        private readonly Control owner;

        public ButtonValues(Control owner)
        {
            this.owner = owner;
        }

        public string Text
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }
}
