// Stand-in for the BalloonCS balloon library, which no package registry serves. It holds only
// what Form1 calls, and shows the balloon with Windows Forms' own ToolTip.
using System.Windows.Forms;

namespace BalloonCS
{
    public enum BalloonAlignment
    {
        CenterMiddle
    }

    public enum TooltipIcon
    {
        Info
    }

    public class MessageBalloon
    {
        private ToolTip toolTip = new ToolTip();
        private Control parent;
        private BalloonAlignment align;
        private TooltipIcon titleIcon;
        private string title;
        private string text;

        // The balloon points at its owner until another Parent is set.
        public MessageBalloon(Control owner)
        {
            parent = owner;
            toolTip.IsBalloon = true;
        }

        public Control Parent { get { return parent; } set { parent = value; } }
        public BalloonAlignment Align { get { return align; } set { align = value; } }
        public TooltipIcon TitleIcon { get { return titleIcon; } set { titleIcon = value; } }
        public string Title { get { return title; } set { title = value; } }
        public string Text { get { return text; } set { text = value; } }

        public void Show()
        {
            toolTip.ToolTipIcon = ToolTipIcon.Info;
            toolTip.ToolTipTitle = title;
            // CenterMiddle points the balloon at the middle of Parent.
            toolTip.Show(text, parent, parent.Width / 2, parent.Height / 2);
        }
    }
}
