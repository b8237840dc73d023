/*
 * Adds a pop-up list to a text box. When the typed text starts with a letter, a tool-window form
 * (HotListFrm) opens below the box. Arrow keys, mouse hover or a click then pick an IHotlistItem,
 * and its display string replaces the text. The typed text is kept in m_writtenText and restored
 * whenever the selection is cleared; m_ignoreChange keeps the control's own Text writes from
 * counting as typing. HotlistActive must be set true before items are set or the list is shown,
 * since that step creates the form. While the list is visible, an application-wide message filter
 * reports mouse clicks and app deactivation, which close the list or commit the clicked item.
 */
#region namespaces

using Elderix.Lib.Utils;
using static Elderix.Lib.Utils.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Elderix.Suite.GuiLib {

	/// <summary>
	/// Implements a text box with a pop up list box. The list box text coresponds to
	/// text box input. Input validation is left to the user to implement.
	/// </summary>
	[DesignerCategory("TextBox")]
	public class ATextBoxWithHotlist : TextBox {

		/// <summary>
		/// Raised from OnTextChanged on each typed change that starts with a letter while the
		/// hotlist is active, before the list is shown, so a handler can refill the list through
		/// SetHotlistItems.
		/// </summary>
		public event EventHandler InputAlphaTextChanged;

		public event EventHandler HotlistShown;

		public event EventHandler HotlistHidden;

		public event EventHandler HotlistItemSelected;

		/// <summary>
		/// Pixels the list sticks out past each side of the text box. ShowHotlist moves its left
		/// edge 13 to the left and widens it by 26, and HotListFrm uses the same 26 for its minimum
		/// width.
		/// </summary>
		public const int HotlistSideOffset = -13;

		/// <summary>
		/// Row cap used by HotListFrm.AdjustHeight; changing it resizes an active list to its
		/// current item count straight away.
		/// </summary>
		public int MaxHotlistLines {
			get { return m_maxNumHotlistLines; }
			set {
				m_maxNumHotlistLines = value;
				if (m_hotlistActive) {
					m_hotList.AdjustHeight(m_hotList.List.Items.Count);
				}
			}
		}

		/// <summary>
		/// Last text the user typed, kept apart from Text so that clearing a selection can put it
		/// back.
		/// </summary>
		string m_writtenText = "";
		private const int MaxInpuLineLength = 23;
		private const int MaxNumHotlistLines = 10;
		private int m_maxNumHotlistLines = MaxNumHotlistLines;

		private bool m_hotlistActive;
		private HotListFrm m_hotList;
		private Form m_parentForm;
		private ApplFilter m_msgFilter;

		/// <summary>
		/// Screen rectangle of the list. Mouse-downs and focus loss with the pointer inside it do
		/// not close the list; OnListSizeChanged keeps it current.
		/// </summary>
		private Rectangle m_hotlistRect;

		/// <summary>
		/// Set just before the control assigns Text itself; OnTextChanged consumes it once and
		/// resets it, so that assignment is not treated as typing.
		/// </summary>
		private bool m_ignoreChange;

		private IHotlistItem m_selectedItem;

		/// <summary>
		/// True while the box shows a list item instead of typed text; SelectedItem returns null
		/// while it is false.
		/// </summary>
		private bool m_isItemSelected;

		internal HotListFrm HotList { get { return m_hotList; } }

		internal Form ParentForm { get { return m_parentForm; } }

		public ATextBoxWithHotlist() {
		}

		/// <summary>
		/// Turning on creates the form and wires the list's events; turning off hides and disposes
		/// it. Setting the current value again does nothing.
		/// </summary>
		public bool HotlistActive {
			get { return m_hotlistActive; }
			set {
				if (value && !m_hotlistActive) {
					m_hotList = new HotListFrm(this);
					m_hotList.List.SelectionChanged += OnListSelectionChanged;
					m_hotList.List.ItemSelected += OnListItemSelected;
					m_hotList.SizeChanged += OnListSizeChanged;

					m_hotlistActive = true;
				}
				else if (m_hotlistActive && !value) {
					// Hides first so the message filter is taken out of the application before the
					// form is disposed.
					HideHotlist();
					m_hotList.Dispose();
					m_hotList = null;
					m_hotlistActive = false;
				}
			}
		}

		/// <summary>
		/// Setting false puts the typed text back, moves the caret to the end and clears the list
		/// highlight. Setting true only sets the flag.
		/// </summary>
		public bool IsItemSelected {
			get { return m_isItemSelected; }
			set {
				if (!value) {
					// The comparison means the flag is only set when a TextChanged will follow to
					// clear it again.
					if (Text != m_writtenText) {
						m_ignoreChange = true;
						Text = m_writtenText;
					}
					Select(Text.Length, 0);

					if (m_hotlistActive) {
						m_hotList.List.SelectedIndex = -1;
					}
				}

				m_isItemSelected = value;
			}
		}

		/// <summary>
		/// The setter with a non-null item shows that item's display string with the caret at the
		/// end. Null only clears the flag and leaves the text as it is.
		/// </summary>
		public IHotlistItem SelectedItem {
			get {
				if (m_isItemSelected) {
					return m_selectedItem;
				}
				else {
					return null;
				}
			}
			set {
				m_selectedItem = value;
				if (m_selectedItem != null) {
					m_isItemSelected = true;
					string displayString = m_selectedItem.ToDisplayString();
					// Same guard as in IsItemSelected: the flag is only set when the text will
					// really change.
					if (Text != displayString) {
						m_ignoreChange = true;
						Text = displayString;
					}
					Select(Text.Length, 0);
				}
				else {
					m_isItemSelected = false;
				}
			}
		}

		/// <summary>
		/// Forgets the typed text; through IsItemSelected this empties the box and clears the list
		/// highlight.
		/// </summary>
		public void Reset() {
			m_writtenText = "";
			IsItemSelected = false;
		}

		/// <summary>
		/// Does nothing while the hotlist is inactive. Sorted is set before the items are added, so
		/// the list orders them as they are inserted.
		/// </summary>
		public void SetHotlistItems(IHotlistItem[] items, bool sorted) {
			if (m_hotlistActive) {
				m_hotList.List.Items.Clear();
				m_hotList.List.Sorted = sorted;
				m_hotList.AdjustHeight(items.Length);
				m_hotList.List.Items.AddRange(items);
            }
        }

		/// <summary>
		/// Marshals onto the UI thread. Example: a box at Left 20 and Bottom 40 with Width 100
		/// gives a list at parent point (7, 42) that is 126 wide, converted to screen coordinates.
		/// AdjustHeight then sets the real height from the item count.
		/// </summary>
		public void ShowHotlist() {
			if (InvokeRequired) {
				Invoke(new StandardDelegate(ShowHotlist));
				return;
			}

			m_hotlistRect = new Rectangle(Parent.PointToScreen(new Point(Left + HotlistSideOffset, (Bottom + 2))), new Size(Width + Math.Abs(HotlistSideOffset) * 2, m_hotList.MinimumSize.Height + 7));
			m_hotList.Show(m_hotlistRect);
			// Mono focuses a shown form despite ShowWithoutActivation; the typing stays here.
			Focus();
			m_hotList.AdjustHeight(m_hotList.List.Items.Count);

			// A new filter is made for each showing, bound to the form found in OnCreateControl
			// and to this list; HideHotlist removes it.
			m_msgFilter = new ApplFilter(m_parentForm, m_hotList);
			m_msgFilter.MouseBtnDownParent += OnParentFormMouseBtnDown;
			m_msgFilter.AppDeactivated += OnAppDeactivated;
			m_msgFilter.MouseBtnDownHotlist += OnHotlistFormMouseBtnDown;

			Application.AddMessageFilter(m_msgFilter);

			if (HotlistShown != null) {
				HotlistShown(this, EventArgs.Empty);
			}
		}

		public void HideHotlist() {
			if (InvokeRequired) {
				Invoke(new StandardDelegate(HideHotlist));
				return;
			}
			m_hotList.HideToolTip();
			m_hotList.Hide();

			Application.RemoveMessageFilter(m_msgFilter);

			if (HotlistHidden != null) {
				HotlistHidden(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The containing form is looked up once the handle exists. It owns the list form and is
		/// watched by the filter.
		/// </summary>
		protected override void OnCreateControl() {
			base.OnCreateControl();
			m_parentForm = FindForm();
		}

		/// <summary>
		/// Leaving the application drops any highlighted item and closes the list.
		/// </summary>
		private void OnAppDeactivated(object sender, EventArgs e) {
			if (m_hotlistActive && m_hotList.Visible) {
				IsItemSelected = false;
				HideHotlist();
			}
		}

		/// <summary>
		/// Any mouse-down on the parent form outside the list rectangle, including one on this text
		/// box, reverts to the typed text and closes the list.
		/// </summary>
		private void OnParentFormMouseBtnDown(object sender, EventArgs e) {
			if (m_hotlistActive && m_hotList.Visible && !m_hotlistRect.Contains(MousePosition)) {
				IsItemSelected = false;
				HideHotlist();
			}
		}

		/// <summary>
		/// Lets the list form commit the item under the pointer, if there is one.
		/// </summary>
		private void OnHotlistFormMouseBtnDown(object sender, EventArgs e) {
			m_hotList.OnMouseDown();
		}

		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);

			// Focus loss only closes the list when the pointer is not over it and focus has not
			// moved into the list form, so a click on an item or a resize grip keeps the list
			// open.
			if (m_hotlistActive && m_hotList.Visible && !m_hotlistRect.Contains(MousePosition) && !m_hotList.ContainsFocus) {
				IsItemSelected = false;
				HideHotlist();
			}
		}

		private void OnListSizeChanged(object sender, EventArgs e) {
			m_hotlistRect = new Rectangle(m_hotList.Location, m_hotList.Size);
		}

		/// <summary>
		/// Any real edit clears a highlighted item and records the text. Text starting with a
		/// letter shows the list, and any other text, including empty text, hides it. For example
		/// "a1" shows the list and "1a" hides it.
		/// </summary>
		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);

			if (!m_ignoreChange) {
				// Typing while an item is highlighted drops that item and goes back to typed input.
				if (m_isItemSelected) {
					m_isItemSelected = false;
					if (m_hotlistActive) {
						m_hotList.List.SelectedIndex = -1;
					}
				}
				// The block above has just cleared the flag, so every user edit reaches this
				// branch.
				if (!m_isItemSelected) {
					m_writtenText = Text;
					if (m_hotlistActive) {
						if (Text.Length > 0 && char.IsLetter(Text, 0)) {
							if (InputAlphaTextChanged != null) {
								InputAlphaTextChanged(this, EventArgs.Empty);
							}
							if (!m_hotList.Visible) {
								ShowHotlist();
							}
						}
						else if (m_hotList.Visible) {
							HideHotlist();
						}
					}
				}
			}
			else {
				m_ignoreChange = false;
			}
		}

		/// <summary>
		/// Only acts while the list is visible. Up on the first item returns to the typed text.
		/// Down with nothing highlighted picks the first item and calls the selection handler by
		/// hand, because setting SelectedIndex directly raises no SelectionChanged. Handled keeps
		/// the caret from moving.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);

			if (m_hotlistActive && m_hotList.Visible) {
				switch (e.KeyCode) {
					case Keys.Up:
						if (m_hotList.List.SelectedIndex == 0) {
							IsItemSelected = false;
						}
						else {
							m_hotList.List.MoveUp();
						}
						e.Handled = true;
						break;
					case Keys.Down:
						if (m_hotList.List.Items.Count > 0) {
							if (m_hotList.List.SelectedIndex == -1) {
								m_hotList.List.SelectedIndex = 0;
								OnListSelectionChanged(m_hotList.List, EventArgs.Empty);
							}
							else {
								m_hotList.List.MoveDown();
							}
						}
						e.Handled = true;
						break;
				}
			}
		}

		/// <summary>
		/// Enter commits the highlighted item; with no highlight it only closes the list. Escape
		/// reverts to the typed text and closes the list.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Enter:
					if (m_hotlistActive && m_hotList.Visible) {
						OnListItemSelected(this, null);
					}
					break;
				case Keys.Escape:
					if (m_hotlistActive && m_hotList.Visible) {
						IsItemSelected = false;
						HideHotlist();
						e.Handled = true;
					}
					break;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress(e);

			// Swallows the Enter and Escape characters (13 and 27) so the text box does not take
			// them as input.
			if (e.KeyChar == '\r' ||
					e.KeyChar == 27) {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Hovering or arrowing through the list shows the item in the box without raising
		/// HotlistItemSelected or closing the list. InvalidItem entries leave the text unchanged.
		/// </summary>
		private void OnListSelectionChanged(object sender, EventArgs e) {
			if (m_hotList.List.SelectedIndex != -1 &&
					!(m_hotList.List.SelectedItem is InvalidItem)) {
				int start = SelectionStart;
				SelectedItem = (IHotlistItem)m_hotList.List.SelectedItem;
			}
		}

		/// <summary>
		/// Commits the highlighted valid item and raises HotlistItemSelected. The list is closed in
		/// every case, even when nothing valid is highlighted.
		/// </summary>
		private void OnListItemSelected(object sender, EventArgs e) {
			if (m_hotList.List.SelectedIndex != -1 &&
					!(m_hotList.List.SelectedItem is InvalidItem)) {
				SelectedItem = (IHotlistItem)m_hotList.List.SelectedItem;
				if (HotlistItemSelected != null) {
					HotlistItemSelected(this, EventArgs.Empty);
				}
			}
			HideHotlist();
		}

		/// <summary>
		/// Sees each message of the UI thread before dispatch and always returns false, so nothing
		/// is swallowed. A mouse-down is matched by the cursor's screen position against both
		/// forms' bounds, so a point inside both raises both events.
		/// </summary>
		private class ApplFilter : IMessageFilter {

			public event EventHandler MouseBtnDownParent;

			public event EventHandler MouseBtnDownHotlist;

			public event EventHandler AppDeactivated;

			private Form m_parent;
			private Form m_hotlist;

			public ApplFilter(Form parent, Form hotlist) {
				m_parent = parent;
				m_hotlist = hotlist;
			}

			public bool PreFilterMessage(ref Message m) {
				switch ((Msg)m.Msg) {
					case Msg.WM_LBUTTONDOWN:
					case Msg.WM_RBUTTONDOWN:
					case Msg.WM_MBUTTONDOWN:
					case Msg.WM_NCLBUTTONDOWN:
					case Msg.WM_NCRBUTTONDOWN:
					case Msg.WM_NCMBUTTONDOWN:
						Point p = MousePosition;
						if (m_parent.Bounds.Contains(p)) {
							if (MouseBtnDownParent != null) {
								MouseBtnDownParent(this, EventArgs.Empty);
							}
						}
						if (m_hotlist.Bounds.Contains(p)) {
							if (MouseBtnDownHotlist != null) {
								MouseBtnDownHotlist(this, EventArgs.Empty);
							}
						}
						break;
					case Msg.WM_ACTIVATEAPP:
						// A zero WParam on WM_ACTIVATEAPP means the application is being
						// deactivated.
						if ((IntPtr)m.WParam == (IntPtr)0) {
							if (AppDeactivated != null) {
								AppDeactivated(this, EventArgs.Empty);
							}
						}
						break;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Tool window holding the HotListBox and two resize grips in its bottom corners. It shows
	/// without activation so the keyboard stays in the text box.
	/// </summary>
	internal class HotListFrm : Form {

		internal HotListBox List { get { return m_list; } }

		protected override bool ShowWithoutActivation {
			get { return true; }
		}

		private ATextBoxWithHotlist m_parent;
		private Point m_sizeOffset = Point.Empty;
		private Label labelResizeRight;
		private Label labelResizeLeft;
		private HotListBox m_list;
		private bool m_sizing;
		private ToolTip toolTip = new ToolTip();

		public HotListFrm(ATextBoxWithHotlist parent) {
			m_parent = parent;

			labelResizeRight = new Label();
			labelResizeRight.Size = new Size(16, 14);
			labelResizeLeft = new Label();
			labelResizeLeft.Size = new Size(16, 14);
			m_list = new HotListBox(parent);

			FormBorderStyle = FormBorderStyle.None;
			// Minimum width matches the text box plus both side offsets; minimum height is two
			// rows plus the grip row.
			MinimumSize = new Size(parent.Width + Math.Abs(ATextBoxWithHotlist.HotlistSideOffset) * 2, 2 * m_list.ItemHeight + labelResizeRight.Height);
			Size = new Size(parent.Width, MinimumSize.Height);

			Paint += OnPaint;

			SetStyle(ControlStyles.UserPaint |
					ControlStyles.ResizeRedraw |
					ControlStyles.AllPaintingInWmPaint |
					ControlStyles.DoubleBuffer, true);
			labelResizeRight.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			labelResizeRight.AutoSize = true;
			labelResizeRight.BackColor = Color.Transparent;
			labelResizeRight.Cursor = Cursors.SizeNWSE;
			labelResizeRight.Font = new Font("Marlett", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(2)));
			labelResizeRight.Location = new Point(Width - labelResizeRight.Width, Height - labelResizeRight.Height);
			labelResizeRight.Text = "p";
			labelResizeRight.MouseUp += labelResizeRight_MouseUp;
			labelResizeRight.MouseMove += labelResizeRight_MouseMove;
			labelResizeRight.MouseDown += labelResizeRight_MouseDown;
			labelResizeLeft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			labelResizeLeft.AutoSize = true;
			labelResizeLeft.BackColor = Color.Transparent;
			labelResizeLeft.Cursor = Cursors.SizeNESW;
			labelResizeLeft.Font = new Font("Marlett", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(2)));
			labelResizeLeft.Location = new Point(0, Height - labelResizeLeft.Height);
			labelResizeLeft.Text = "y";
			labelResizeLeft.MouseUp += labelResizeLeft_MouseUp;
			labelResizeLeft.MouseMove += labelResizeLeft_MouseMove;
			labelResizeLeft.MouseDown += labelResizeLeft_MouseDown;
			m_list.Location = new Point(1, 1);
			// The list fills the form except a one-pixel margin and the grip row at the bottom,
			// and its anchors keep it that way as the form resizes.
			m_list.Size = new Size(Width - 2, Height - labelResizeRight.Height - 2);
			m_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			toolTip.UseFading = false;
			toolTip.UseAnimation = false;
			toolTip.BackColor = ASDesign.ColorBackContainer;
			SuspendLayout();
			BackColor = SystemColors.Window;
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Controls.Add(labelResizeRight);
			Controls.Add(labelResizeLeft);
			Controls.Add(m_list);
			ResumeLayout(true);
		}

		private void OnPaint(object sender, PaintEventArgs e) {
			e.Graphics.DrawRectangle(Pens.Black, Bounds);
		}

		private void labelResizeRight_MouseDown(object sender, MouseEventArgs e) {
			m_sizing = true;
			// Offset between the cursor and the bottom-right corner, so the corner follows the
			// pointer without jumping.
			m_sizeOffset = new Point(Right - Cursor.Position.X, Bottom - Cursor.Position.Y);
		}

		private void labelResizeRight_MouseMove(object sender, MouseEventArgs e) {
			if (m_sizing) {
				// Confines the cursor so the form cannot shrink below MinimumSize. For a minimum
				// of 126x40 and a size of 126x60, the clip covers client x 125 to 251 and y 39 to
				// 99 before the grab offset is taken off.
				Rectangle r = RectangleToScreen(new Rectangle(MinimumSize.Width - 1, MinimumSize.Height - 1, Width, Height));
				r.Offset(-m_sizeOffset.X, -m_sizeOffset.Y);
				Cursor.Clip = r;
				Point p = Cursor.Position;
				p.Offset(m_sizeOffset);
				Size = new Size(p.X - Location.X, p.Y - Location.Y);
			}
		}

		private void labelResizeRight_MouseUp(object sender, MouseEventArgs e) {
			m_sizing = false;
			Cursor.Clip = Rectangle.Empty;
			// Gives focus back to the text box after a drag so typing can go on.
			m_parent.Focus();
		}

		private void labelResizeLeft_MouseDown(object sender, MouseEventArgs e) {
			m_sizing = true;
			m_sizeOffset = new Point(Left - Cursor.Position.X, Bottom - Cursor.Position.Y);
		}

		private void labelResizeLeft_MouseMove(object sender, MouseEventArgs e) {
			if (m_sizing) {
				// The left edge may move up to 50 pixels outward per move and inward only until
				// the minimum width. The right edge stays put because the width is taken from
				// Right.
				Rectangle r = RectangleToScreen(new Rectangle(-50, MinimumSize.Height - 1, Width - MinimumSize.Width + 50, Height));
				r.Offset(-m_sizeOffset.X, -m_sizeOffset.Y);
				Cursor.Clip = r;
				Point p = Cursor.Position;
				p.Offset(m_sizeOffset);
				Size = new Size(Right - p.X, p.Y - Location.Y);
				Location = new Point(p.X, Location.Y);
			}
		}

		private void labelResizeLeft_MouseUp(object sender, MouseEventArgs e) {
			m_sizing = false;
			Cursor.Clip = Rectangle.Empty;
			m_parent.Focus();
		}

		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			// Keeps the tooltip while the pointer is still over the list.
			if (!m_list.Bounds.Contains(PointToClient(MousePosition))) {
				HideToolTip();
			}
		}

		public void Show(Rectangle rect) {
			Bounds = rect;
			// Owned by the text box's form, so it stays above that form.
			Show(m_parent.ParentForm);
		}

		/// <summary>
		/// With an item height of 13 and a grip height of 14: 3 items give 3*13+14+7 = 60; no items
		/// still reserve one row (34); more than the cap of 10 give 10 rows (151).
		/// </summary>
		public void AdjustHeight(int numItems) {
			if (numItems > m_parent.MaxHotlistLines) {
				Height = m_parent.MaxHotlistLines * m_list.ItemHeight + labelResizeLeft.Height + 7;
			}
			else {
				if (numItems == 0) {
					numItems++;
				}
				Height = (numItems) * m_list.ItemHeight + labelResizeLeft.Height + 7;
			}
		}

		public void OnMouseDown() {
			// Called from the message filter with the screen cursor; only a point inside the list
			// can commit an item.
			Point p = PointToClient(MousePosition);
			if (m_list.Bounds.Contains(p)) {
				m_list.OnMouseDown(p);
				HideToolTip();
			}
		}

		public void ShowTooltip(string text, Point p) {
			toolTip.Show(text, this, p);
		}

		public void HideToolTip() {
			toolTip.Hide(this);
		}
	}

	// hacked list box for handling mouse and keyboard input nicely.
	internal class HotListBox : ListBox {

		/// <summary>
		/// Raised only by MoveUp and MoveDown, not by hover or by direct SelectedIndex writes.
		/// </summary>
		public event EventHandler SelectionChanged;

		public event EventHandler ItemSelected;

		private ATextBoxWithHotlist m_parent;

		/// <summary>
		/// Stays Empty until the first move, which only records the position.
		/// </summary>
		private Point m_mousePos = Point.Empty;

		public HotListBox(ATextBoxWithHotlist parent) {
			m_parent = parent;
			BackColor = SystemColors.Window;
			BorderStyle = BorderStyle.None;
			IntegralHeight = false;
			MultiColumn = false;
			SelectionMode = SelectionMode.One;
			Sorted = true;
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			// checking for position change stops wheel scrolling from hijacking the selection.
			if (m_mousePos != Cursor.Position) {
				if (m_mousePos == Point.Empty) {
					m_mousePos = Cursor.Position;
				}
				else {
					m_mousePos = Cursor.Position;
					// hit testing on mouse move events can be off by one for items with owner draw fixed.
					Point p = PointToClient(m_mousePos);
					// IndexFromPoint returns -1 over blank space, which clears the highlight.
					// Hover never calls back into the text box, so the box text does not follow
					// the mouse.
					int hitTest = IndexFromPoint(p);
					if (hitTest != SelectedIndex) {
						SelectedIndex = hitTest;
					}
				}
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e) {
			base.OnSelectedIndexChanged(e);
			HotListFrm parent = Parent as HotListFrm;
			if (SelectedIndex > -1) {
				string text = SelectedItem.ToString();
				using (Graphics g = CreateGraphics()) {
					SizeF sf = g.MeasureString(text, Font, 0, StringFormat.GenericTypographic);
					// Shows the full text as a tooltip at the item's position when it is wider
					// than the list form, and hides it otherwise.
					if ((int)sf.Width > parent.Width) {
						Point p = GetItemRectangle(SelectedIndex).Location;
						p.Offset(2, 0);
						parent.ShowTooltip(text, p);
					}
					else {
						parent.HideToolTip();
					}
				}
			}
			else {
				parent.HideToolTip();
			}
		}

		/// <summary>
		/// Raises ItemSelected only when the point hits an item.
		/// </summary>
		public void OnMouseDown(Point pos) {
			if (IndexFromPoint(pos) != -1) {
				if (ItemSelected != null) {
					ItemSelected(this, EventArgs.Empty);
				}
			}
		}

		protected override void WndProc(ref Message m) {
			switch ((Msg)m.Msg) {
				case Msg.WM_LBUTTONDOWN:
				case Msg.WM_RBUTTONDOWN:
				case Msg.WM_MBUTTONDOWN:
				case Msg.WM_NCLBUTTONDOWN:
				case Msg.WM_NCRBUTTONDOWN:
				case Msg.WM_NCMBUTTONDOWN:
					// must post or ComboDropDown doesn't disappear nicely.
					User32.PostMessage(m_parent.ParentForm.Handle, (int)Msg.WM_ACTIVATE, (uint)WA.WA_ACTIVE, 0u);
					break;
			}
			base.WndProc(ref m);
		}

		internal void MoveUp() {
			// Bounds checks keep the index in range; at either end nothing changes and no event is
			// raised.
			if (SelectedIndex > 0) {
				SelectedIndex--;
				if (SelectionChanged != null) {
					SelectionChanged(this, EventArgs.Empty);
				}
			}
		}

		internal void MoveDown() {
			if (SelectedIndex < Items.Count - 1) {
				SelectedIndex++;
				if (SelectionChanged != null) {
					SelectionChanged(this, EventArgs.Empty);
				}
			}
		}

        internal void UpdateSelection(string text) {
            int itemIndex = -1;
			if (text != null && text.Length > 0) {
				// ListBox.FindString does a case-insensitive prefix match. Null or empty text
				// gives -1, which clears the highlight.
				itemIndex = FindString(text);
			}
            SelectedIndex = itemIndex;
        }
    }

	/// <summary>
	/// Placeholder entry the text box neither shows on highlight nor commits; its list and display
	/// strings are the same text.
	/// </summary>
	public class InvalidItem : IHotlistItem {

		private string m_txt;

		public InvalidItem(string txt) {
			m_txt = txt;
		}

		public override string ToString() {
			return ToListString();
		}

		public string ToListString() {
			return m_txt;
		}

		public string ToDisplayString() {
			return m_txt;
		}
	}

}
