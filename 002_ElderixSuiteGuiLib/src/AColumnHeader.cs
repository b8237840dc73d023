/*
 * A ListView column header that carries drawing options (font, text colours, image,
 * magnify-on-hover) and a callback that turns a row's data object into the subitem shown in this
 * column. Hiding a column sets its real width to 0 but remembers the previous width, so Width
 * still reports the remembered size and showing the column again restores it. UpdateFromSettings
 * applies a saved ColumnSettings layout. The filterable subclass adds a per-column predicate that
 * decides whether a row passes a filter value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    public class AColumnHeader : ColumnHeader
    {
        public Font Font
        {
            get
            {
                return m_font;
            }
            set
            {
                m_font = value;
            }
        }

        public Color TextColor
        {
            get
            {
                return m_textColor;
            }
            set
            {
                m_textColor = value;
            }
        }

        public Color TextColorHover
        {
            get
            {
                return m_textColorHover;
            }
            set
            {
                m_textColorHover = value;
            }
        }

        public Bitmap HeaderImage
        {
            get
            {
                return m_image;
            }
            set
            {
                m_image = value;
            }
        }

        /// <summary>
        /// Setting the same value does nothing; a change goes through SetVisible, which swaps the
        /// real width with the remembered one.
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                if(m_visible != value) SetVisible(value);
            }
        }

        public bool ShowText
        {
            get
            {
                return m_showText;
            }
            set
            {
                m_showText = value;
            }
        }

        public bool ShowImage
        {
            get
            {
                return m_showImage;
            }
            set
            {
                m_showImage = value;
            }
        }

        public bool MagnifyOnHover
        {
            get
            {
                return m_magnifyOnHover;
            }
            set
            {
                m_magnifyOnHover = value;
            }
        }

        /// <summary>
        /// Hides the base Width rather than overriding it, so code holding a plain ColumnHeader
        /// reference bypasses this logic. While the column is hidden, the getter returns the
        /// remembered width instead of the real 0. The setter records any non-zero value as the
        /// width to restore, so setting 0 to hide never erases it.
        /// </summary>
        public int Width
        {
            get
            {
                if(!m_visible) return m_oldWidth;
                else return base.Width;
            }
            set
            {
                base.Width = value;
                if(value != 0) m_oldWidth = value;
            }
        }

        public string ShortText
        {
            get
            {
                return m_shortText;
            }
        }

        /// <summary>
        /// Called with a row's data object and this column's Tag; it may return null, which
        /// AListItem replaces with an empty text subitem.
        /// </summary>
        public delegate AListSubItem GetSubItemDelegate(object data, object columnTag);

        public AColumnHeader(string name, string shortName, Font font, GetSubItemDelegate getSubItemCallback)
            : this(name, shortName, font, getSubItemCallback, null, true)
        {
        }

        public AColumnHeader(string name, string shortName, Font font, GetSubItemDelegate getSubItemCallback, Bitmap img, bool showText)
            : this(name, shortName, font, getSubItemCallback, img, showText, false)
        {
        }

        public AColumnHeader(string name, string shortName, Font font, GetSubItemDelegate getSubItemCallback, Bitmap img, bool showText, bool magnifyOnHover)
        {
            m_shortText = shortName;
            m_visible = true;
            Text = name;
            // Width is read only after m_visible is set to true, so the getter returns the real
            // base width rather than the still-unset m_oldWidth.
            m_oldWidth = Width;
            m_getSubItemCallback = getSubItemCallback;
            m_font = font;
            m_image = img;
            m_showText = showText;
            m_magnifyOnHover = magnifyOnHover;
        }

        /// <summary>
        /// m_oldWidth and m_visible are set directly first, so a hidden column gets a real width of
        /// 0 but still remembers settings.width (the Width setter skips 0). Any exception is
        /// swallowed, and the assignments made before it stay in place.
        /// </summary>
        public void UpdateFromSettings(ColumnSettings settings)
        {
            try
            {
                DisplayIndex = settings.displayIndex;
                m_oldWidth = settings.width;
                m_visible = settings.visible;
                Width = m_visible ? settings.width : 0;
                TextAlign = settings.alignement;
            }
            catch { }
        }

        /// <summary>
        /// Returns an empty string when text display is off, so anything showing the header through
        /// ToString shows nothing.
        /// </summary>
        public override string ToString()
        {
            if(m_showText) return Text;
            return "";
        }

        /// <summary>
        /// Returns null when no callback was supplied; otherwise the column's Tag is passed along
        /// with the data.
        /// </summary>
        public AListSubItem GetSubItemData(Object data)
        {
            if(m_getSubItemCallback == null) return null;

            return m_getSubItemCallback(data, Tag);
        }

        /// <summary>
        /// Example: hiding a 120-pixel column stores 120 in m_oldWidth and sets the real width to
        /// 0. Width then still reads 120, and showing the column sets the real width back to 120.
        /// </summary>
        private void SetVisible(bool on)
        {
            if(m_visible != on)
            {
                m_visible = on;
                if(on) Width = m_oldWidth;
                else
                {
                    m_oldWidth = base.Width;
                    Width = 0;
                }
            }
        }

        private string m_shortText;
        private bool m_visible;
        private int m_oldWidth;
        private GetSubItemDelegate m_getSubItemCallback;
        private Font m_font;
        /// <summary>
        /// Default header text colour; m_showImage defaults to true and the other flags to false.
        /// </summary>
        private Color m_textColor = Color.FromArgb(0, 107, 183);
        private Color m_textColorHover = Color.Black;
        private Bitmap m_image;
        private bool m_showText;
        private bool m_showImage = true;
        private bool m_magnifyOnHover;
    }

    public class AColumnHeaderFilterable : AColumnHeader
    {
        public delegate bool FilterCheckDelegate(object data, object filterValue);

        public FilterCheckDelegate FilterCheckCallback
        {
            get
            {
                return m_filterCallback;
            }
        }

        public AColumnHeaderFilterable(string name, string shortName, Font font,
            GetSubItemDelegate getSubItemCallback, FilterCheckDelegate filterCallback)
            : base(name, shortName, font, getSubItemCallback)
        {
            m_filterCallback = filterCallback;
        }

        /// <summary>
        /// With no callback every row passes, so a column without a predicate never filters
        /// anything out.
        /// </summary>
        public bool FilterCheck(object data, object filterValue)
        {
            if(m_filterCallback == null) return true;
            else return m_filterCallback(data, filterValue);
        }

        private FilterCheckDelegate m_filterCallback;
    }
}
