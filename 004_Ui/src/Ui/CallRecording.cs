/*
 * Shows a Windows Forms list of call recordings. The list is kept in a DataSet and saved as an XML
 * file in the record folder, next to the .wav files. init builds the table, loads the XML, drops
 * rows whose file is gone and rewrites the file. It then subscribes to the media recording-start
 * event, so each new recording becomes a row and the XML is saved again. Toolbar buttons play,
 * delete or open the folder of the selected row. The static record-path event moves the .wav files
 * and the XML to the new folder and reruns init, which rebuilds the table from there.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text;

using Common;

using NLog;
using Elderix.Suite.GuiLib;

namespace Ui
{
	public class CallRecording : ASuiteForm
	{

		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------

		private static NLog.Logger ourLogger = NLog.LogManager.GetCurrentClassLogger();
		/// <summary>
		/// The name begins with a backslash so it can be appended straight to the record path with
		/// no separator of its own.
		/// </summary>
		private static string XML_DATFILE    = @"\ElderixVox.xml";
		
		/// <summary>
		/// Takes no arguments; each handler reads the new path itself through getRecordPath.
		/// </summary>
		private delegate void RecordPathHandler();
		
		/// <summary>
		/// Folder that currently holds the recordings and the XML list; every file path is built as
		/// this folder, "\" and the row's Filename.
		/// </summary>
		private String myRecordPath;

		private DataGridView myDataGridView;

		/// <summary>
		/// Holds the single CallRecords table; the code reaches it everywhere as Tables[0], so that
		/// table must stay first.
		/// </summary>
		private DataSet      myDataSet;
		private DataTable    myCallRecords;
		private BindingSource myBindingSource;

		private AToolBar       myToolstrip;
		private AToolStripButton myToolStripButtonDelete;
		private AToolStripButton myToolStripButtonPlay;
		private AToolStripButton myToolStripButtonOpenFolder;
		/// <summary>
		/// Shown in place of an empty list; testEmpty toggles it together with the toolbar.
		/// </summary>
		private ALabel myListEmptyLabel;
		
		// ------------------------------------------------------------------------
		// Specify a container for the component designer
		// ------------------------------------------------------------------------

		private System.ComponentModel.Container components = null;

		// ------------------------------------------------------------------------
		// Handle the onRecordPathEvent observer chain
		// ------------------------------------------------------------------------

		private static event RecordPathHandler onRecordPathEvent;

		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------

		public static void fireRecordPathChanged()
		{
			// Static, so a caller can notify every instance subscribed to the static event without
			// holding a reference to any of them.
			raise_onRecordPathEvent();
		}

		// ------------------------------------------------------------------------
		// --- U I   C R E A T I O N ----------------------------------------------
		// ------------------------------------------------------------------------

		public CallRecording() : base(FormManager.getInstance().getFormManager())
		{
			// If InitializeComponent or a subscription throws, the finally disposes the half-built
			// form and the exception still propagates to the caller.
			bool initSuccess = false;
			try
			{
				InitializeComponent();

				Language.getInstance().onLanguageEvent += onLanguage;
			
				setTooltip(Properties.getProperty(Properties.UI_KEY, SettingsKeys.TooltipsEnabled, SettingsKeys.TooltipsEnabled_Default).toBool());
				// Subscribed in the constructor rather than in init, so rerunning init never adds
				// this handler a second time; the static event keeps this instance referenced.
				onRecordPathEvent += onRecordPathChanged;

				initSuccess = true;
			}
			finally
			{
				if (!initSuccess)
				{
					base.Dispose(true);
				}
			}
		}

		public void init()
		{
			// Removing the handler first makes init safe to rerun from onRecordPathChanged;
			// without it onAddItem would be attached twice and each recording added twice.
			// Removing a handler that was never attached does nothing.
			App.Media.getInstance().onRecordStartEvent -= onAddItem;

			myRecordPath     = getRecordPath();
			// A new DataSet on each call discards the old rows; they come back only from the XML
			// file in the current folder.
			myDataSet        = new DataSet();
			myCallRecords    = new DataTable("CallRecords");

		    DataColumn descriptionCol = new DataColumn("Description");
		    descriptionCol.DataType = System.Type.GetType("System.String");
		    myCallRecords.Columns.Add(descriptionCol);

			DataColumn dateCol    = new DataColumn("DateTime");
		    // ReadOnly blocks changes once a row is in the table; onAddItem fills the value on the
		    // detached row before Rows.Add.
		    dateCol.ReadOnly = true;
		    dateCol.DataType = System.Type.GetType("System.DateTime");
		    myCallRecords.Columns.Add(dateCol);

		    DataColumn fileCol = new DataColumn("Filename");
		    fileCol.ReadOnly = true;
		    fileCol.DataType = System.Type.GetType("System.String");
		    myCallRecords.Columns.Add(fileCol);

			myDataSet.Tables.Add(myCallRecords);

			myBindingSource = new BindingSource();
			myBindingSource.DataSource = myDataSet;
			myBindingSource.DataMember = myDataSet.Tables[0].TableName;
				
			// The grid generates its columns from the bound table, so globalizeText and onLoad can
			// only look columns up by name after this binding.
			myDataGridView.DataSource = myBindingSource;

			// The list file sits beside the recordings, e.g. a record path of C:\Rec gives
			// C:\Rec\ElderixVox.xml.
			if (File.Exists (myRecordPath + XML_DATFILE))
			{
				myDataSet.ReadXml(myRecordPath + XML_DATFILE);

				// Remove rows whose .wav-files don't exist anymore
				for (int i=myDataSet.Tables[0].Rows.Count-1; i>=0; i--)
				{
					DataRow dataRow = myDataSet.Tables[0].Rows[i];

					// A DBNull or empty Filename counts as a missing file, so that row is dropped
					// too.
					if (dataRow["Filename"].GetType() != System.Type.GetType("System.DBNull") &&
						((String)dataRow["Filename"]).Length > 0)
					{
						if (!File.Exists (myRecordPath + @"\" + (String)dataRow["Filename"]))
						{
							myDataSet.Tables[0].Rows[i].Delete();
						}
					}
					else
					{
							myDataSet.Tables[0].Rows[i].Delete();
					}
				}

				// Saves the pruned list so that the file matches what the grid shows.
				writeXmlFile();
			}

			globalizeText();

			myDataGridView.Refresh();
			testEmpty();

			// Subscribed last, so a recording that starts now is added to the finished table.
			App.Media.getInstance().onRecordStartEvent += onAddItem;
		}
		
		public void doBeforeShutdown()
		{
			FormUtil.saveSettings(this, FormUtil.ALL);
		}

		public void globalizeText()
		{
			Text = Language.getInstance().getString("CallRecording.Title");
			
			myDataGridView.Columns["Description"].HeaderText  = Language.getInstance().getString("CallRecording.HeaderText.Description");
			myDataGridView.Columns["Description"].ToolTipText = Language.getInstance().getString("CallRecording.ToolTipText.Description");
			myDataGridView.Columns["DateTime"].HeaderText     = Language.getInstance().getString("CallRecording.HeaderText.DateTime");
			myDataGridView.Columns["DateTime"].ToolTipText    = Language.getInstance().getString("CallRecording.ToolTipText.DateTime");
			myDataGridView.Columns["Filename"].HeaderText     = Language.getInstance().getString("CallRecording.HeaderText.Filename");
			myDataGridView.Columns["Filename"].ToolTipText    = Language.getInstance().getString("CallRecording.ToolTipText.Filename");
			
			myToolStripButtonDelete.ToolTipText               = Language.getInstance().getString("CallRecording.Button.Delete.Tooltip");
			myToolStripButtonPlay.ToolTipText                 = Language.getInstance().getString("CallRecording.Button.Play.Tooltip");
			myToolStripButtonOpenFolder.ToolTipText            = Language.getInstance().getString("CallRecording.Button.Folder.Tooltip");
			myListEmptyLabel.Text                             = Language.getInstance().getString("CallRecording.Label.ListEmpty");
		}

		public void onLanguage()
		{
			// Language events may arrive off the UI thread; BeginInvoke posts the call to the UI
			// thread and returns without waiting.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(onLanguage));
			}
			else
			{
				globalizeText();
				Invalidate();
			}
		}
		
		/// <summary>
		/// One setting switches both the toolbar button tooltips and the grid cell tooltips.
		/// </summary>
		public void setTooltip(bool active)
		{
			myToolstrip.ShowItemToolTips    = active;
			myDataGridView.ShowCellToolTips = active;
		}

		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------

		public static bool isEnabled()
		{
			return(Properties.getProperty(Properties.MEDIA_KEY, "RecordEnabled", false).toBool());
		}

		/// <summary>
		/// Returns the configured folder only if it exists; otherwise it returns the Personal
		/// folder and leaves the stored property unchanged. For example, a stored D:\Calls that is
		/// missing yields the Personal folder.
		/// </summary>
		public static String getRecordPath()
		{
			String path;

			String defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			path = Properties.getProperty(Properties.MEDIA_KEY, "RecordPath", defaultPath).toString();

			if (Directory.Exists (path))
			{
				return(path);
			}

			return(defaultPath);
		}

		/// <summary>
		/// Only an existing directory is stored. Storing it does not raise onRecordPathEvent; open
		/// windows move their files only when fireRecordPathChanged is called.
		/// </summary>
		public static void setRecordPath(String path)
		{
			if (Directory.Exists(path))
			{
				Properties.setProperty(Properties.MEDIA_KEY, "RecordPath", path);
				ourLogger.Debug("Call recording path changed=" + path);
			}
			else
			{
				ourLogger.Debug("Call recording invalid path requested=" + path);
			}
		}

		// ------------------------------------------------------------------------
		// D E S T R U C T I O N
		// ------------------------------------------------------------------------

		private void disposeComponents()
		{
			if( components != null )
				components.Dispose();
		}

		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------

		private void writeXmlFile()
		{
			XmlTextWriter myXmlTextWriter = null;
			Exception exception = null;
			FileStream fs = null;

			try
			{
				String path = myRecordPath + XML_DATFILE;
				// FileMode.Create replaces any existing list file completely.
				fs = new FileStream(path, FileMode.Create);

				myXmlTextWriter = new XmlTextWriter(fs, Encoding.UTF8);

				// AcceptChanges commits pending deletes, so those rows leave the table for good,
				// and marks the remaining rows as unchanged.
				myDataSet.AcceptChanges();
				myDataSet.WriteXml(myXmlTextWriter);
					
				myXmlTextWriter.Close();
			}
			catch (Exception e)
			{
				exception = e;
				// A failure is only logged; the grid keeps showing the in-memory rows.
				ourLogger.Warn ("writeXmlFile failed= " + exception);
			}
		}

		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------

		private void onRecordPathChanged()
		{
			ourLogger.Debug("Call recording, path chagned event");

			var path = getRecordPath();

			// Only a different folder triggers the move; an equal path is just logged.
			if (path.CompareTo(myRecordPath) != 0)
			{
				if(myDataSet.Tables[0].Rows.Count >= 0)
				{
					int i=0;
					while (i < myDataSet.Tables[0].Rows.Count)
					{
						DataRow  dataRow = myDataSet.Tables[0].Rows[i];
						// Each recording is moved on its own, and a failure is logged without
						// stopping the loop. The rerun of init in the new folder then drops rows
						// whose file did not arrive.
						string oldFile = myRecordPath + @"\" + (String)dataRow["Filename"];
						string newFile = path + @"\" + (String)dataRow["Filename"];

						try
						{
							if(File.Exists(oldFile))
							{
								ourLogger.Info("Move file=" + oldFile + " to=" + newFile);
								// File.Move throws if the target already exists; that case is
								// caught and logged like any other failure.
								File.Move (oldFile, newFile);
							}
						}
						catch (UnauthorizedAccessException exception)
						{
							ourLogger.Info ("Move of wave file failed, UnauthorizedAccessException=" + exception);
						}
						catch (Exception exception)
						{
							ourLogger.Info ("Move of wave file failed=" + exception);
						}

						i++;
					}
				}

				try
				{
					if(File.Exists(myRecordPath + XML_DATFILE))
					{
						ourLogger.Info("Move XML file=" + myRecordPath + XML_DATFILE + " to=" + path + XML_DATFILE);
						// The XML list is moved after the recordings; if this move fails, init
						// finds no list in the new folder and the grid starts empty.
						File.Move(myRecordPath + XML_DATFILE, path + XML_DATFILE);
					}
				}
				catch (UnauthorizedAccessException exception)
				{
					ourLogger.Info ("Move of XML file failed, UnauthorizedAccessException=" + exception);
				}
				catch (Exception exception)
				{
					ourLogger.Info ("Move of XML file failed=" + exception);
				}

				myRecordPath = path;
				// init rebuilds the table from the moved XML and prunes rows whose file is
				// missing.
				init();
			}
			else
			{
				ourLogger.Info("Call recording, path is the same as current");
			}
		}

		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallRecording));
			myDataGridView = new System.Windows.Forms.DataGridView();
			myToolstrip = new AToolBar();
			myToolStripButtonPlay = new AToolStripButton();
			myToolStripButtonDelete = new AToolStripButton();
			myToolStripButtonOpenFolder = new AToolStripButton();
			myListEmptyLabel = new ALabel();
			((System.ComponentModel.ISupportInitialize)(this.myDataGridView)).BeginInit();
			myToolstrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// myDataGridView
			// 
			this.myDataGridView.AllowUserToAddRows = false;
			this.myDataGridView.AllowUserToDeleteRows = false;
			this.myDataGridView.AllowUserToOrderColumns = true;
			this.myDataGridView.AllowUserToResizeRows = false;
			this.myDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.myDataGridView.BackgroundColor = System.Drawing.Color.WhiteSmoke;
			this.myDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.myDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.myDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myDataGridView.Location = new System.Drawing.Point(1, 55);
			this.myDataGridView.Margin = new System.Windows.Forms.Padding(0);
			this.myDataGridView.MultiSelect = false;
			this.myDataGridView.Name = "myDataGridView";
			this.myDataGridView.ReadOnly = true;
			this.myDataGridView.RowHeadersVisible = false;
			this.myDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.myDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.myDataGridView.ShowEditingIcon = false;
			this.myDataGridView.Size = new System.Drawing.Size(510, 297);
			this.myDataGridView.TabIndex = 0;
			this.myDataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.onHeaderClick);
			this.myDataGridView.DoubleClick += new System.EventHandler(this.onPlay);
			// 
			// myToolstrip
			// 
			myToolstrip.AutoSize = false;
			myToolstrip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("myToolstrip.BackgroundImage")));
			myToolstrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			myToolstrip.GripMargin = new System.Windows.Forms.Padding(0);
			myToolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			myToolstrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			myToolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			myToolStripButtonPlay,
			myToolStripButtonDelete,
			myToolStripButtonOpenFolder});
			myToolstrip.Location = new System.Drawing.Point(1, 20);
			myToolstrip.Name = "myToolstrip";
			myToolstrip.Size = new System.Drawing.Size(510, 35);
			myToolstrip.Stretch = true;
			myToolstrip.TabIndex = 2;
			// 
			// myToolStripButtonPlay
			// 
			myToolStripButtonPlay.AutoSize = false;
			myToolStripButtonPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			myToolStripButtonPlay.Image = ((System.Drawing.Image)(resources.GetObject("myToolStripButtonPlay.Image")));
			myToolStripButtonPlay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			myToolStripButtonPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
			myToolStripButtonPlay.Name = "myToolStripButtonPlay";
			myToolStripButtonPlay.Size = new System.Drawing.Size(100, 32);
			myToolStripButtonPlay.Text = "toolStripButton1";
			myToolStripButtonPlay.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			myToolStripButtonPlay.Click += new System.EventHandler(this.onPlay);
			// 
			// myToolStripButtonDelete
			// 
			myToolStripButtonDelete.AutoSize = false;
			myToolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			myToolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("myToolStripButtonDelete.Image")));
			myToolStripButtonDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			myToolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			myToolStripButtonDelete.Name = "myToolStripButtonDelete";
			myToolStripButtonDelete.Size = new System.Drawing.Size(100, 32);
			myToolStripButtonDelete.Text = "toolStripButton1";
			myToolStripButtonDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			myToolStripButtonDelete.Click += new System.EventHandler(this.onDelete);
			// 
			// myToolStripButtonOpenFolder
			// 
			myToolStripButtonOpenFolder.AutoSize = false;
			myToolStripButtonOpenFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			myToolStripButtonOpenFolder.Image = ((System.Drawing.Image)(resources.GetObject("myToolStripButtonOpenFolder.Image")));
			myToolStripButtonOpenFolder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			myToolStripButtonOpenFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
			myToolStripButtonOpenFolder.Name = "myToolStripButtonOpenFolder";
			myToolStripButtonOpenFolder.Size = new System.Drawing.Size(100, 32);
			myToolStripButtonOpenFolder.Text = "toolStripButton1";
			myToolStripButtonOpenFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			myToolStripButtonOpenFolder.Click += new System.EventHandler(this.onOpenFolder);
			// 
			// myListEmptyLabel
			// 
			this.myListEmptyLabel.AutoSize = true;
			this.myListEmptyLabel.Location = new System.Drawing.Point(17, 91);
			this.myListEmptyLabel.Name = "myListEmptyLabel";
			this.myListEmptyLabel.Size = new System.Drawing.Size(152, 14);
			this.myListEmptyLabel.TabIndex = 0;
			this.myListEmptyLabel.Text = "The call recording list is empty";
			// 
			// CallRecording
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(512, 374);
			this.Controls.Add(this.myListEmptyLabel);
			this.Controls.Add(this.myDataGridView);
			this.Controls.Add(this.myToolstrip);
			this.DoNotClose = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CallRecording";
			this.Resizable = true;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Sticky = true;
			this.Text = "Call recording";
			this.Load += new System.EventHandler(this.onLoad);
			this.Controls.SetChildIndex(this.myToolstrip, 0);
			this.Controls.SetChildIndex(this.myDataGridView, 0);
			this.Controls.SetChildIndex(this.myListEmptyLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.myDataGridView)).EndInit();
			myToolstrip.ResumeLayout(false);
			myToolstrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------

		private void testEmpty ()
		{
			// Rows.Count includes rows marked Deleted until AcceptChanges runs, which is why
			// onDelete calls writeXmlFile before this method.
			if (myDataSet.Tables[0].Rows.Count == 0)
			{
				myListEmptyLabel.Visible = true;
				// Disabling the whole toolbar keeps Play, Delete and Open folder unusable while
				// there are no rows.
				myToolstrip.Enabled      = false;
			}
			else
			{
				myListEmptyLabel.Visible = false;
				myToolstrip.Enabled      = true;
			}
		}

		// ------------------------------------------------------------------------
		// H A N D L E Rs   -   U I   G E N E R A T E D
		// ------------------------------------------------------------------------

		private void onAddItem (String filename, ValueType dateTime)
		{
			// The description is whatever Window.getCachedText returns when the recording starts.
			String desc = Window.getCachedText();

			DataRow dataRow = myDataSet.Tables[0].NewRow();

			dataRow["Description"]  = desc;
			dataRow["DateTime"]     = dateTime;
			dataRow["Filename"]     = filename;

			myDataSet.Tables[0].Rows.Add(dataRow);

			// Each new recording is written to the XML file at once, so the list survives a crash.
			writeXmlFile();
			testEmpty();
		}
		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------

		private void onPlay(object sender, EventArgs e)
		{
			ProcessStartInfo startInfo = null;
			String wavFile = null;
			DataGridViewRow dataGridViewRow = null;
			DataRow dataRow = null;

			// MultiSelect is off, so at most one row is selected and index 0 is that row.
			if (myDataGridView.SelectedRows.Count > 0)
			{
				try
				{
					dataGridViewRow = myDataGridView.SelectedRows[0];
					if (dataGridViewRow != null)
					{
						// Rows bound through the BindingSource over a DataTable come back as
						// DataRowView, which leads back to the DataRow.
						dataRow = ((DataRowView)dataGridViewRow.DataBoundItem).Row;
						wavFile = myRecordPath + @"\" + (String)dataRow["Filename"];

						ourLogger.Debug ("Play file="+wavFile);

						startInfo = new ProcessStartInfo("wmplayer.exe");
						String q = "\"";
						// The quotes keep a path with spaces as one argument; if the player cannot
						// be started, the failure is only logged.
						startInfo.Arguments = q + wavFile + q;
						Process.Start (startInfo);
					}
				}
				catch (UnauthorizedAccessException exception)
				{
					ourLogger.Info ("Play failed, UnauthorizedAccessException=" + exception);
				}
				catch (Exception exception)
				{
					ourLogger.Info ("Play failed=" + exception);
				}
			}
		}

		private void onDelete(object sender, EventArgs e)
		{
			if (myDataGridView.SelectedRows.Count > 0)
			{
				DataGridViewRow dataGridViewRow = myDataGridView.SelectedRows[0];
				if (dataGridViewRow != null)
				{
					DataRow row = ((DataRowView)dataGridViewRow.DataBoundItem).Row;
					String wavFile = myRecordPath + @"\" + (String)row["Filename"];

					ourLogger.Info ("Delete file="+wavFile);

					try
					{
						File.Delete(wavFile);
					}
					catch (UnauthorizedAccessException exception)
					{
						ourLogger.Info ("Delete failed, UnauthorizedAccessException=" + exception);
					}
					catch (Exception exception)
					{
						ourLogger.Info ("Delete failed=" + exception);
					}
					finally
					{
						// Runs in finally, so the row leaves the list even when the file could not
						// be deleted. The data row itself is deleted: Mono's grid drops only its view row.
						row.Delete();
						// writeXmlFile's AcceptChanges is what finally removes the deleted row.
						// For example, with one row the count drops to 0, and testEmpty then shows
						// the label and disables the toolbar.
						writeXmlFile();
						testEmpty();
					}
				}
			}
		}

		private void onOpenFolder(object sender, EventArgs e)
		{
			ProcessStartInfo startInfo = null;
			String wavFile = null;
			DataGridViewRow dataGridViewRow = null;
			DataRow dataRow = null;

			if (myDataGridView.SelectedRows.Count > 0)
			{
				try
				{
					dataGridViewRow = myDataGridView.SelectedRows[0];
					if (dataGridViewRow != null)
					{
						dataRow = ((DataRowView)dataGridViewRow.DataBoundItem).Row;
						wavFile = myRecordPath + @"\" + (String)dataRow["Filename"];

						ourLogger.Debug ("Open folder for file="+wavFile);

						startInfo = new ProcessStartInfo("explorer.exe");
						// GetDirectoryName turns C:\Rec\a.wav into C:\Rec, so the folder opened is
						// myRecordPath itself.
						startInfo.Arguments = "\"" + Path.GetDirectoryName(wavFile) + "\"";
						Process.Start (startInfo);
					}
				}
				catch (UnauthorizedAccessException exception)
				{
					ourLogger.Info ("Open folder failed, UnauthorizedAccessException=" + exception);
				}
				catch (Exception exception)
				{
					ourLogger.Info ("Open folder failed=" + exception);
				}
			}
		}

		private void onLoad(object sender, EventArgs e)
		{
			// Set column widths 50-25-25
			int colW = this.myDataGridView.Width / 4;
			// With a grid width of 510, colW is 127: Description gets 252 and the other two
			// columns get 127 each, 506 in total.
			this.myDataGridView.Columns["Description"].Width = colW*2 - 2;
			this.myDataGridView.Columns["DateTime"].Width    = colW;
			this.myDataGridView.Columns["Filename"].Width    = colW;

			// Runs after the default widths, so saved settings override them.
			FormUtil.loadAndApplySettings(this, FormUtil.ALL);
		}

		private void onHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Leaves no row selected after a header click, so Play, Delete and Open folder do
			// nothing until the user selects a row again.
			myDataGridView.ClearSelection();
		}
		
		// ------------------------------------------------------------------------
		// --- P R O P E R T I E S   ----------------------------------------------
		// ------------------------------------------------------------------------

		public bool On
		{
			// Records whether the user currently has the form open; only the two overrides below
			// change it.
			get { return myOn; }
			set { myOn = value; }
		}
		protected override void FormOpenedByUser()
		{
			On = true;
		}
		protected override void FormClosedByUser()
		{
			On = false;
		}

		// ------------------------------------------------------------------------
		// --- P R I V A T E   -----------------------------------------------------
		// ------------------------------------------------------------------------

		private bool myOn;
		// ------------------------------------------------------------------------
		// ------------------------------------------------------------------------
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.disposeComponents();
				}
				finally
				{
					// In finally, so the base form is disposed even if disposing the components
					// throws.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
		// ------------------------------------------------------------------------
		// R A I S E   E V E N T   M E T H O D S
		//
		// raises the event for the available observers
		// ------------------------------------------------------------------------

		private static void raise_onRecordPathEvent()
		{
			// Copying the delegate first means a handler removed after the null test cannot cause
			// a null call. Handlers run on the caller's thread, so the file moves and init in
			// onRecordPathChanged run there too.
			RecordPathHandler handler = onRecordPathEvent;
			if (handler != null)
			{
				handler();
			}
		}
	}
}
