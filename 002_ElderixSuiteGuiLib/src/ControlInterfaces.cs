/*
 * Declares shared GUI contract types with no logic or state: callback signatures, state and mode
 * enums, a display-text interface for hotlist entries, and a combinable corner set.
 */
using System;
using System.Drawing;
namespace Elderix.Suite.GuiLib
{
    public delegate void StandardDelegate();

    /// <summary>
    /// Members start at 1, so default(CustomButtonState) is 0 and matches no named state.
    /// </summary>
    public enum CustomButtonState
    {
        Normal = 1,
        Hot = 2,
        Pressed = 3,
        Disabled = 4,
        Focused = 5
    }

    public enum AButtonState
    {
        Normal,
        Hover,
        Pushed
    }

    public enum ATextBoxMode
    {
        Input,
        Output
    }

    public delegate void SetPictureHandler( PictureType pictType, Bitmap bmp, string toolTip);

    public delegate void PictureClickedEventHandler(object sender, PictureClickEventArgs e);
    public enum PictureType
    {
        Destination = 0,
        Presence,
        Profile,
        Loudspeaker,
        MicrophoneRingAlone,
        MissedCall,
        Message,
        VoiceMail,
        Redial,
        MessageWaitingIndication,
        Handfree,
        Headset,
        None
    }
    public delegate void FoxKeyClickedEventHandler(object sender, FoxKeyEventArgs e);

    public interface IHotlistItem
    {
        /// <summary>
        /// Object.ToString already satisfies this member, so implementers need only add the other
        /// two.
        /// </summary>
        string ToString();
        string ToListString();
        string ToDisplayString();
    }
    /// <summary>
    /// Powers of two let corners combine with |; All is 1+2+4+8 = 15, every corner set.
    /// </summary>
    [Flags()]
    public enum Corners
    {
        None        = 0,
        TopLeft     = 1,
        TopRight    = 2,
        BottomLeft  = 4,
        BottomRight = 8,
        All         = 15
    }
}
