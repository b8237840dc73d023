/*
 * Serializable record of one list column's saved layout (display position, width, visibility and
 * text alignment), applied by AColumnHeader.UpdateFromSettings. The parameterless constructor is
 * the one XmlSerializer needs. displayIndex is written as an XML attribute, while the other public
 * fields become elements.
 */
using System;
using System.Xml.Serialization;

namespace Elderix.Suite.GuiLib
{
    [Serializable]
    public class ColumnSettings
    {
        public ColumnSettings() { }

        public ColumnSettings(int dispIndex, int width, bool visible, System.Windows.Forms.HorizontalAlignment alignement)
        {
            displayIndex = dispIndex;
            this.width = width;
            this.visible = visible;
            this.alignement = alignement;
        }

        [XmlAttribute]
        public int displayIndex;
        public int width;
        public bool visible;
        public System.Windows.Forms.HorizontalAlignment alignement;
    }
}
