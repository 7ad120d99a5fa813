/*
 * Delegate signatures for events raised by the user controls. Each passes the sender, and some add
 * a button state or a flag that selects showing, hiding or full display.
 */
using System.Windows.Forms;

namespace statistics.UserControls
{
    public delegate void ClearPushedEventHandler(object sender, bool hideTextBox);
    public delegate void ButtonPushedEventHandler(object sender, ButtonState buttonState, bool displayTextBox);
    public delegate void SortRequestedEventHandler(object sender);
    public delegate void FilterChangedEventHandler(object sender);
    public delegate void HeaderSizeChangedEventHandler(object sender, bool showFull);
}
