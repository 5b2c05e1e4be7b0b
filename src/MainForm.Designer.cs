namespace JsonConfigEditor
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.rowLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.columnLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.charLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.closeAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.findMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findReplaceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.autoIndentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoJsonFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.instrumentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.filesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.structToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.filesTree = new System.Windows.Forms.TreeView();
            this.structTree = new JsonTreeView();
            this.fileSystemWatcher = new System.IO.FileSystemWatcher();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.newFileStripButton = new System.Windows.Forms.ToolStripButton();
            this.openFileStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveAllStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.undoStripButton = new System.Windows.Forms.ToolStripButton();
            this.redoStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cutStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyStripButton = new System.Windows.Forms.ToolStripButton();
            this.pasteStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.indentDecrStripButton = new System.Windows.Forms.ToolStripButton();
            this.indentIncrStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.fileNodeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openAsJsonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.fileNodeContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.rowLabel,
            this.columnLabel,
            this.charLabel});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            this.toolStripStatusLabel2.Spring = true;
            // 
            // rowLabel
            // 
            resources.ApplyResources(this.rowLabel, "rowLabel");
            this.rowLabel.Name = "rowLabel";
            // 
            // columnLabel
            // 
            resources.ApplyResources(this.columnLabel, "columnLabel");
            this.columnLabel.Name = "columnLabel";
            // 
            // charLabel
            // 
            resources.ApplyResources(this.charLabel, "charLabel");
            this.charLabel.Name = "charLabel";
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.instrumentsMenuItem,
            this.helpMenuItem});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Name = "mainMenu";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMenuItem,
            this.openMenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.saveAllMenuItem,
            this.toolStripSeparator4,
            this.closeAllMenuItem,
            this.toolStripSeparator5,
            this.optionsMenuItem,
            this.toolStripSeparator6,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            resources.ApplyResources(this.fileMenuItem, "fileMenuItem");
            // 
            // newMenuItem
            // 
            this.newMenuItem.Image = global::JsonConfigEditor.Properties.Resources.document_plus;
            this.newMenuItem.Name = "newMenuItem";
            resources.ApplyResources(this.newMenuItem, "newMenuItem");
            this.newMenuItem.Click += new System.EventHandler(this.NewFile);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Image = global::JsonConfigEditor.Properties.Resources.folder_open_document;
            this.openMenuItem.Name = "openMenuItem";
            resources.ApplyResources(this.openMenuItem, "openMenuItem");
            this.openMenuItem.Click += new System.EventHandler(this.OpenFile);
            // 
            // saveMenuItem
            // 
            resources.ApplyResources(this.saveMenuItem, "saveMenuItem");
            this.saveMenuItem.Image = global::JsonConfigEditor.Properties.Resources.disk;
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.Click += new System.EventHandler(this.SaveFile);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            resources.ApplyResources(this.saveAsMenuItem, "saveAsMenuItem");
            this.saveAsMenuItem.Tag = "{\"enabled\":\"EditFormActive\"}";
            this.saveAsMenuItem.Click += new System.EventHandler(this.SaveFileAs);
            // 
            // saveAllMenuItem
            // 
            resources.ApplyResources(this.saveAllMenuItem, "saveAllMenuItem");
            this.saveAllMenuItem.Image = global::JsonConfigEditor.Properties.Resources.disks;
            this.saveAllMenuItem.Name = "saveAllMenuItem";
            this.saveAllMenuItem.Click += new System.EventHandler(this.SaveAllFiles);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // closeAllMenuItem
            // 
            this.closeAllMenuItem.Image = global::JsonConfigEditor.Properties.Resources.cross;
            this.closeAllMenuItem.Name = "closeAllMenuItem";
            resources.ApplyResources(this.closeAllMenuItem, "closeAllMenuItem");
            this.closeAllMenuItem.Tag = "{\"enabled\":\"EditFormActive\"}";
            this.closeAllMenuItem.Click += new System.EventHandler(this.CloseAllFiles);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.Image = global::JsonConfigEditor.Properties.Resources.gear;
            this.optionsMenuItem.Name = "optionsMenuItem";
            resources.ApplyResources(this.optionsMenuItem, "optionsMenuItem");
            this.optionsMenuItem.Click += new System.EventHandler(this.Settings);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            resources.ApplyResources(this.exitMenuItem, "exitMenuItem");
            this.exitMenuItem.Click += new System.EventHandler(this.Exit);
            // 
            // editMenuItem
            // 
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoMenuItem,
            this.redoMenuItem,
            this.toolStripSeparator7,
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.deleteMenuItem,
            this.toolStripSeparator10,
            this.findMenuItem,
            this.findReplaceMenuItem,
            this.toolStripSeparator8,
            this.autoIndentMenuItem,
            this.autoJsonFormatToolStripMenuItem});
            this.editMenuItem.Name = "editMenuItem";
            resources.ApplyResources(this.editMenuItem, "editMenuItem");
            // 
            // undoMenuItem
            // 
            resources.ApplyResources(this.undoMenuItem, "undoMenuItem");
            this.undoMenuItem.Image = global::JsonConfigEditor.Properties.Resources.arrow_left;
            this.undoMenuItem.Name = "undoMenuItem";
            this.undoMenuItem.Click += new System.EventHandler(this.Undo);
            // 
            // redoMenuItem
            // 
            resources.ApplyResources(this.redoMenuItem, "redoMenuItem");
            this.redoMenuItem.Image = global::JsonConfigEditor.Properties.Resources.arrow_right;
            this.redoMenuItem.Name = "redoMenuItem";
            this.redoMenuItem.Click += new System.EventHandler(this.Redo);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // cutMenuItem
            // 
            this.cutMenuItem.Image = global::JsonConfigEditor.Properties.Resources.cut;
            this.cutMenuItem.Name = "cutMenuItem";
            resources.ApplyResources(this.cutMenuItem, "cutMenuItem");
            this.cutMenuItem.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.cutMenuItem.Click += new System.EventHandler(this.Cut);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Image = global::JsonConfigEditor.Properties.Resources.documents;
            this.copyMenuItem.Name = "copyMenuItem";
            resources.ApplyResources(this.copyMenuItem, "copyMenuItem");
            this.copyMenuItem.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.copyMenuItem.Click += new System.EventHandler(this.Copy);
            // 
            // pasteMenuItem
            // 
            this.pasteMenuItem.Image = global::JsonConfigEditor.Properties.Resources.paste;
            this.pasteMenuItem.Name = "pasteMenuItem";
            resources.ApplyResources(this.pasteMenuItem, "pasteMenuItem");
            this.pasteMenuItem.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.pasteMenuItem.Click += new System.EventHandler(this.Paste);
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Image = global::JsonConfigEditor.Properties.Resources.cross;
            this.deleteMenuItem.Name = "deleteMenuItem";
            resources.ApplyResources(this.deleteMenuItem, "deleteMenuItem");
            this.deleteMenuItem.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.deleteMenuItem.Click += new System.EventHandler(this.Delete);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // findMenuItem
            // 
            this.findMenuItem.Image = global::JsonConfigEditor.Properties.Resources.find;
            this.findMenuItem.Name = "findMenuItem";
            resources.ApplyResources(this.findMenuItem, "findMenuItem");
            this.findMenuItem.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.findMenuItem.Click += new System.EventHandler(this.Find);
            // 
            // findReplaceMenuItem
            // 
            this.findReplaceMenuItem.Name = "findReplaceMenuItem";
            resources.ApplyResources(this.findReplaceMenuItem, "findReplaceMenuItem");
            this.findReplaceMenuItem.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.findReplaceMenuItem.Click += new System.EventHandler(this.FindReplace);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // autoIndentMenuItem
            // 
            this.autoIndentMenuItem.Image = global::JsonConfigEditor.Properties.Resources.indent_right;
            this.autoIndentMenuItem.Name = "autoIndentMenuItem";
            resources.ApplyResources(this.autoIndentMenuItem, "autoIndentMenuItem");
            this.autoIndentMenuItem.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.autoIndentMenuItem.Click += new System.EventHandler(this.AutoIndent);
            // 
            // autoJsonFormatToolStripMenuItem
            // 
            this.autoJsonFormatToolStripMenuItem.Image = global::JsonConfigEditor.Properties.Resources.node;
            this.autoJsonFormatToolStripMenuItem.Name = "autoJsonFormatToolStripMenuItem";
            resources.ApplyResources(this.autoJsonFormatToolStripMenuItem, "autoJsonFormatToolStripMenuItem");
            this.autoJsonFormatToolStripMenuItem.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.autoJsonFormatToolStripMenuItem.Click += new System.EventHandler(this.autoJsonFormatToolStripMenuItem_Click);
            // 
            // instrumentsMenuItem
            // 
            this.instrumentsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateMenuItem,
            this.toolStripSeparator9});
            this.instrumentsMenuItem.Name = "instrumentsMenuItem";
            resources.ApplyResources(this.instrumentsMenuItem, "instrumentsMenuItem");
            // 
            // updateMenuItem
            // 
            this.updateMenuItem.Image = global::JsonConfigEditor.Properties.Resources.refresh;
            this.updateMenuItem.Name = "updateMenuItem";
            resources.ApplyResources(this.updateMenuItem, "updateMenuItem");
            this.updateMenuItem.Click += new System.EventHandler(this.CheckUpdate);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            resources.ApplyResources(this.helpMenuItem, "helpMenuItem");
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "aboutMenuItem";
            resources.ApplyResources(this.aboutMenuItem, "aboutMenuItem");
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filesToolStripButton,
            this.structToolStripButton});
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.Name = "toolStrip2";
            // 
            // filesToolStripButton
            // 
            this.filesToolStripButton.Checked = true;
            this.filesToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.filesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.filesToolStripButton, "filesToolStripButton");
            this.filesToolStripButton.Name = "filesToolStripButton";
            this.filesToolStripButton.Click += new System.EventHandler(this.filesToolStripButton_Click);
            // 
            // structToolStripButton
            // 
            this.structToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.structToolStripButton, "structToolStripButton");
            this.structToolStripButton.Name = "structToolStripButton";
            this.structToolStripButton.Click += new System.EventHandler(this.structToolStripButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.filesTree);
            this.panel1.Controls.Add(this.toolStrip2);
            this.panel1.Controls.Add(this.structTree);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // filesTree
            // 
            resources.ApplyResources(this.filesTree, "filesTree");
            this.filesTree.HideSelection = false;
            this.filesTree.Name = "filesTree";
            this.filesTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.filesTree_NodeMouseClick);
            this.filesTree.DoubleClick += new System.EventHandler(this.filesTree_DoubleClick);
            // 
            // structTree
            // 
            resources.ApplyResources(this.structTree, "structTree");
            this.structTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.structTree.FullRowSelect = true;
            this.structTree.HideSelection = false;
            this.structTree.Name = "structTree";
            this.structTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("structTree.Nodes")))});
            this.structTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.structTree_NodeMouseClick);
            // 
            // fileSystemWatcher
            // 
            this.fileSystemWatcher.EnableRaisingEvents = true;
            this.fileSystemWatcher.IncludeSubdirectories = true;
            this.fileSystemWatcher.SynchronizingObject = this;
            this.fileSystemWatcher.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
            this.fileSystemWatcher.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
            this.fileSystemWatcher.Deleted += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
            this.fileSystemWatcher.Renamed += new System.IO.RenamedEventHandler(this.fileSystemWatcher_Renamed);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFileStripButton,
            this.openFileStripButton,
            this.saveStripButton,
            this.saveAllStripButton,
            this.toolStripSeparator1,
            this.undoStripButton,
            this.redoStripButton,
            this.toolStripSeparator2,
            this.cutStripButton,
            this.copyStripButton,
            this.pasteStripButton,
            this.deleteStripButton,
            this.toolStripSeparator3,
            this.indentDecrStripButton,
            this.indentIncrStripButton,
            this.toolStripSeparator11,
            this.toolStripButton1});
            resources.ApplyResources(this.toolStrip3, "toolStrip3");
            this.toolStrip3.Name = "toolStrip3";
            // 
            // newFileStripButton
            // 
            this.newFileStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newFileStripButton.Image = global::JsonConfigEditor.Properties.Resources.document_plus;
            resources.ApplyResources(this.newFileStripButton, "newFileStripButton");
            this.newFileStripButton.Name = "newFileStripButton";
            this.newFileStripButton.Click += new System.EventHandler(this.NewFile);
            // 
            // openFileStripButton
            // 
            this.openFileStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openFileStripButton.Image = global::JsonConfigEditor.Properties.Resources.folder_open_document;
            resources.ApplyResources(this.openFileStripButton, "openFileStripButton");
            this.openFileStripButton.Name = "openFileStripButton";
            this.openFileStripButton.Click += new System.EventHandler(this.OpenFile);
            // 
            // saveStripButton
            // 
            this.saveStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveStripButton, "saveStripButton");
            this.saveStripButton.Image = global::JsonConfigEditor.Properties.Resources.disk;
            this.saveStripButton.Name = "saveStripButton";
            this.saveStripButton.Click += new System.EventHandler(this.SaveFile);
            // 
            // saveAllStripButton
            // 
            this.saveAllStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveAllStripButton, "saveAllStripButton");
            this.saveAllStripButton.Image = global::JsonConfigEditor.Properties.Resources.disks;
            this.saveAllStripButton.Name = "saveAllStripButton";
            this.saveAllStripButton.Click += new System.EventHandler(this.SaveAllFiles);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // undoStripButton
            // 
            this.undoStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.undoStripButton, "undoStripButton");
            this.undoStripButton.Image = global::JsonConfigEditor.Properties.Resources.arrow_left;
            this.undoStripButton.Name = "undoStripButton";
            this.undoStripButton.Click += new System.EventHandler(this.Undo);
            // 
            // redoStripButton
            // 
            this.redoStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.redoStripButton, "redoStripButton");
            this.redoStripButton.Image = global::JsonConfigEditor.Properties.Resources.arrow_right;
            this.redoStripButton.Name = "redoStripButton";
            this.redoStripButton.Click += new System.EventHandler(this.Redo);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // cutStripButton
            // 
            this.cutStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutStripButton.Image = global::JsonConfigEditor.Properties.Resources.cut;
            resources.ApplyResources(this.cutStripButton, "cutStripButton");
            this.cutStripButton.Name = "cutStripButton";
            this.cutStripButton.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.cutStripButton.Click += new System.EventHandler(this.Cut);
            // 
            // copyStripButton
            // 
            this.copyStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyStripButton.Image = global::JsonConfigEditor.Properties.Resources.documents;
            resources.ApplyResources(this.copyStripButton, "copyStripButton");
            this.copyStripButton.Name = "copyStripButton";
            this.copyStripButton.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.copyStripButton.Click += new System.EventHandler(this.Copy);
            // 
            // pasteStripButton
            // 
            this.pasteStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteStripButton.Image = global::JsonConfigEditor.Properties.Resources.paste;
            resources.ApplyResources(this.pasteStripButton, "pasteStripButton");
            this.pasteStripButton.Name = "pasteStripButton";
            this.pasteStripButton.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.pasteStripButton.Click += new System.EventHandler(this.Paste);
            // 
            // deleteStripButton
            // 
            this.deleteStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteStripButton.Image = global::JsonConfigEditor.Properties.Resources.cross;
            resources.ApplyResources(this.deleteStripButton, "deleteStripButton");
            this.deleteStripButton.Name = "deleteStripButton";
            this.deleteStripButton.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.deleteStripButton.Click += new System.EventHandler(this.Delete);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // indentDecrStripButton
            // 
            this.indentDecrStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.indentDecrStripButton.Image = global::JsonConfigEditor.Properties.Resources.indent_left;
            resources.ApplyResources(this.indentDecrStripButton, "indentDecrStripButton");
            this.indentDecrStripButton.Name = "indentDecrStripButton";
            this.indentDecrStripButton.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.indentDecrStripButton.Click += new System.EventHandler(this.IndentDecrease);
            // 
            // indentIncrStripButton
            // 
            this.indentIncrStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.indentIncrStripButton.Image = global::JsonConfigEditor.Properties.Resources.indent_right;
            resources.ApplyResources(this.indentIncrStripButton, "indentIncrStripButton");
            this.indentIncrStripButton.Name = "indentIncrStripButton";
            this.indentIncrStripButton.Tag = "{\"enabled\":\"JsonFormActive\"}";
            this.indentIncrStripButton.Click += new System.EventHandler(this.IndentIncrease);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // fileNodeContextMenu
            // 
            this.fileNodeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openAsJsonToolStripMenuItem});
            this.fileNodeContextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.fileNodeContextMenu, "fileNodeContextMenu");
            // 
            // openAsJsonToolStripMenuItem
            // 
            this.openAsJsonToolStripMenuItem.Name = "openAsJsonToolStripMenuItem";
            resources.ApplyResources(this.openAsJsonToolStripMenuItem, "openAsJsonToolStripMenuItem");
            this.openAsJsonToolStripMenuItem.Click += new System.EventHandler(this.openAsJsonToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip3);
            this.Controls.Add(this.mainMenu);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.fileNodeContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.MenuStrip mainMenu;
        public JsonTreeView structTree;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel charLabel;
        private System.Windows.Forms.ToolStripStatusLabel rowLabel;
        private System.Windows.Forms.ToolStripStatusLabel columnLabel;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton filesToolStripButton;
        private System.Windows.Forms.ToolStripButton structToolStripButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView filesTree;
        private System.IO.FileSystemWatcher fileSystemWatcher;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton newFileStripButton;
        private System.Windows.Forms.ToolStripButton openFileStripButton;
        private System.Windows.Forms.ToolStripButton saveStripButton;
        private System.Windows.Forms.ToolStripButton saveAllStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton undoStripButton;
        private System.Windows.Forms.ToolStripButton redoStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton cutStripButton;
        private System.Windows.Forms.ToolStripButton copyStripButton;
        private System.Windows.Forms.ToolStripButton pasteStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton indentDecrStripButton;
        private System.Windows.Forms.ToolStripButton indentIncrStripButton;
        private System.Windows.Forms.ToolStripButton deleteStripButton;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem closeAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem cutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem autoIndentMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem updateMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem findMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findReplaceMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem instrumentsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem autoJsonFormatToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip fileNodeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem openAsJsonToolStripMenuItem;
    }
}
