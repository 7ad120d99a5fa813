using System.Drawing;

namespace GfiAppFramework.UI_Controls
{
    /// <summary>An actions panel with an image in its title bar.</summary>
    public class ActionsNavigationPanelEx : GfiAppFramework.UI.ActionsNavigationPanel
    {
        public Image Image
        {
            get { return titleImage; }
            set { titleImage = value; Invalidate(); }
        }
    }
}
