using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OutlookStyleControls;
using Paravit;
using MRG.Controls.UI;
using BrightIdeasSoftware;

namespace NormeVo
{


    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the window's controls; Suspend/Resume bracketing keeps layout from running
        /// mid-setup.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            OutlookBarButton outlookBarButton1 = new OutlookBarButton();
            OutlookBarButton outlookBarButton2 = new OutlookBarButton();
            OutlookBarButton outlookBarButton3 = new OutlookBarButton();
            OutlookBarButton outlookBarButton4 = new OutlookBarButton();
            OutlookBarButton outlookBarButton5 = new OutlookBarButton();
            OutlookBarButton outlookBarButton6 = new OutlookBarButton();
            menuStrip1 = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            openToolStripMenuItem = new ToolStripMenuItem();
            exportToolStripMenuItem = new ToolStripMenuItem();
            exitToolStripMenuItem = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            buyNowToolStripMenuItem = new ToolStripMenuItem();
            softwareHelpToolStripMenuItem = new ToolStripMenuItem();
            statusStrip1 = new StatusStrip();
            progressBar1 = new ToolStripProgressBar();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            splitContainer1 = new SplitContainer();
            splitContainer3 = new SplitContainer();
            panel2 = new Panel();
            treeView1 = new TreeView();
            imageList1 = new ImageList(components);
            panel1 = new Panel();
            label1 = new Label();
            splitContainer2 = new SplitContainer();
            objectListView1 = new FastObjectListView();
            cPath1 = new OLVColumn();
            Att1 = new OLVColumn();
            Mail1 = new OLVColumn();
            From1 = new OLVColumn();
            Subject1 = new OLVColumn();
            Date1 = new OLVColumn();
            contextMenuStrip1 = new ContextMenuStrip(components);
            exportListItemsToolStripMenuItem = new ToolStripMenuItem();
            imageList2 = new ImageList(components);
            textBoxszCc = new Label();
            textBoxszTo = new Label();
            LSubject = new Label();
            LFrom = new Label();
            LDate = new Label();
            label6 = new Label();
            label5 = new Label();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            webBrowser1 = new WebBrowser();
            pictureBox1 = new PictureBox();
            toolStrip1 = new ToolStrip();
            toolStripButtonOpen = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripButtonOnline = new ToolStripButton();
            toolStripSeparator6 = new ToolStripSeparator();
            toolStripButtonExport = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            toolStripButton1 = new ToolStripButton();
            toolStripSeparator4 = new ToolStripSeparator();
            toolStripButtonExchange = new ToolStripButton();
            toolStripSeparator8 = new ToolStripSeparator();
            toolStripButtonBuyNow = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            toolStripButton2 = new ToolStripButton();
            toolStripSeparator7 = new ToolStripSeparator();
            toolStripButtonHelp = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            toolStripButtonExit = new ToolStripButton();
            panel3 = new Panel();
            panel4 = new Panel();
            listView1 = new ListView();
            panel5 = new Panel();
            Progresspanel6 = new Panel();
            button1Stop = new Button();
            loadingCircle = new LoadingCircle();
            loadingStatus = new Label();
            outlookBar1 = new OutlookBar();
            menuStrip1.SuspendLayout();
            statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer3).BeginInit();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)objectListView1).BeginInit();
            contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            toolStrip1.SuspendLayout();

            panel5.SuspendLayout();
            Progresspanel6.SuspendLayout();
            SuspendLayout();
            // menuStrip1
            menuStrip1.BackColor = Color.FromArgb(74, 134, 172);
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, helpToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(1105, 24);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";
            // fileToolStripMenuItem
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { openToolStripMenuItem, exportToolStripMenuItem, exitToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(37, 20);
            fileToolStripMenuItem.Text = "&File";
            // openToolStripMenuItem
            openToolStripMenuItem.Name = "openToolStripMenuItem";
            openToolStripMenuItem.Size = new Size(108, 22);
            openToolStripMenuItem.Text = "Open";
            openToolStripMenuItem.Click += new EventHandler(openToolStripMenuItem_Click);
            // exportToolStripMenuItem
            exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            exportToolStripMenuItem.Size = new Size(108, 22);
            exportToolStripMenuItem.Text = "Export";
            exportToolStripMenuItem.Click += new EventHandler(exportToolStripMenuItem_Click);
            // exitToolStripMenuItem
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Size = new Size(108, 22);
            exitToolStripMenuItem.Text = "Exit";
            exitToolStripMenuItem.Click += new EventHandler(exitToolStripMenuItem_Click);
            // helpToolStripMenuItem
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { aboutToolStripMenuItem, buyNowToolStripMenuItem, softwareHelpToolStripMenuItem });
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new Size(44, 20);
            helpToolStripMenuItem.Text = "&Help";
            // aboutToolStripMenuItem
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            aboutToolStripMenuItem.Size = new Size(148, 22);
            aboutToolStripMenuItem.Text = "About";
            aboutToolStripMenuItem.Click += new EventHandler(aboutToolStripMenuItem_Click);
            // buyNowToolStripMenuItem
            buyNowToolStripMenuItem.Name = "buyNowToolStripMenuItem";
            buyNowToolStripMenuItem.Size = new Size(148, 22);
            buyNowToolStripMenuItem.Text = "Buy Now";
            buyNowToolStripMenuItem.Click += new EventHandler(buyNowToolStripMenuItem_Click);
            // softwareHelpToolStripMenuItem
            softwareHelpToolStripMenuItem.Name = "softwareHelpToolStripMenuItem";
            softwareHelpToolStripMenuItem.Size = new Size(148, 22);
            softwareHelpToolStripMenuItem.Text = "Software Help";
            softwareHelpToolStripMenuItem.Click += new EventHandler(softwareHelpToolStripMenuItem_Click);
            // statusStrip1
            statusStrip1.Items.AddRange(new ToolStripItem[] { progressBar1, toolStripStatusLabel1 });
            statusStrip1.Location = new Point(0, 652);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(1105, 26);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            // progressBar1
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(300, 20);
            // toolStripStatusLabel1
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(65, 21);
            toolStripStatusLabel1.Text = "Please wait";
            // splitContainer1
            splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.Location = new Point(6, 91);
            splitContainer1.Name = "splitContainer1";
            // splitContainer1.Panel1
            splitContainer1.Panel1.Controls.Add(splitContainer3);
            // splitContainer1.Panel2
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new Size(1097, 563);
            splitContainer1.SplitterDistance = 250;
            splitContainer1.TabIndex = 3;
            // splitContainer3
            splitContainer3.BorderStyle = BorderStyle.FixedSingle;
            splitContainer3.Dock = DockStyle.Fill;
            splitContainer3.FixedPanel = FixedPanel.Panel2;
            splitContainer3.Location = new Point(0, 0);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Orientation = Orientation.Horizontal;
            // splitContainer3.Panel1
            splitContainer3.Panel1.Controls.Add(panel2);
            splitContainer3.Panel1.Controls.Add(panel1);
            // splitContainer3.Panel2
            splitContainer3.Panel2.Controls.Add(outlookBar1);
            splitContainer3.Size = new Size(250, 563);
            splitContainer3.SplitterDistance = 302;
            splitContainer3.TabIndex = 0;
            // panel2
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel2.BackColor = Color.White;
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Controls.Add(treeView1);
            panel2.Location = new Point(-1, 28);
            panel2.Name = "panel2";
            panel2.Size = new Size(249, 272);
            panel2.TabIndex = 2;
            // treeView1
            treeView1.BorderStyle = BorderStyle.None;
            treeView1.Dock = DockStyle.Fill;
            treeView1.FullRowSelect = true;
            treeView1.HideSelection = false;
            treeView1.ImageIndex = 0;
            treeView1.ImageList = imageList1;
            treeView1.Location = new Point(0, 0);
            treeView1.Name = "treeView1";
            treeView1.SelectedImageIndex = 0;
            treeView1.Size = new Size(247, 270);
            treeView1.TabIndex = 0;
            treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);
            treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
            // imageList1
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "personal.ico");
            imageList1.Images.SetKeyName(1, "CALENDAR.ico");
            imageList1.Images.SetKeyName(2, "CONTACTS.ico");
            imageList1.Images.SetKeyName(3, "DELETED.ico");
            imageList1.Images.SetKeyName(4, "DRAFT.ico");
            imageList1.Images.SetKeyName(5, "INBOX.ico");
            imageList1.Images.SetKeyName(6, "JOURNAL.ico");
            imageList1.Images.SetKeyName(7, "JUNKMAIL.ico");
            imageList1.Images.SetKeyName(8, "NOTES.ico");
            imageList1.Images.SetKeyName(9, "TASK.ico");
            // panel1
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(248, 26);
            panel1.TabIndex = 1;
            // label1
            label1.BackColor = SystemColors.InactiveCaption;
            label1.Dock = DockStyle.Fill;
            label1.FlatStyle = FlatStyle.Flat;
            label1.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ImageAlign = ContentAlignment.BottomLeft;
            label1.Location = new Point(0, 0);
            label1.Name = "label1";
            label1.Size = new Size(246, 24);
            label1.TabIndex = 0;
            label1.Text = "Mail Folder";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer2
            splitContainer2.BorderStyle = BorderStyle.FixedSingle;
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = Orientation.Horizontal;
            splitContainer2.Panel1.Controls.Add(objectListView1);
            // splitContainer2.Panel2
            splitContainer2.Panel2.Controls.Add(panel5);
            splitContainer2.Panel2.Controls.Add(panel4);
            splitContainer2.Panel2.Controls.Add(panel3);
            splitContainer2.Panel2.Controls.Add(listView1);
            splitContainer2.Panel2.Controls.Add(webBrowser1);
            splitContainer2.Size = new Size(843, 563);
            splitContainer2.SplitterDistance = 171;
            splitContainer2.TabIndex = 0;
            // objectListView1
            objectListView1.AllColumns.Add(cPath1);
            objectListView1.AllColumns.Add(Att1);
            objectListView1.AllColumns.Add(Mail1);
            objectListView1.AllColumns.Add(From1);
            objectListView1.AllColumns.Add(Subject1);
            objectListView1.AllColumns.Add(Date1);
            objectListView1.AllowColumnReorder = true;
            objectListView1.AllowDrop = true;
            objectListView1.CellEditUseWholeCell = false;
            objectListView1.Columns.AddRange(new ColumnHeader[] { cPath1, Att1, Mail1, From1, Subject1, Date1 });
            objectListView1.ContextMenuStrip = contextMenuStrip1;
            objectListView1.Cursor = Cursors.Default;
            objectListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            objectListView1.FullRowSelect = true;
            objectListView1.GridLines = true;
            objectListView1.HeaderUsesThemes = true;
            objectListView1.HeaderWordWrap = true;
            objectListView1.HideSelection = false;
            objectListView1.HighlightBackgroundColor = Color.Empty;
            objectListView1.HighlightForegroundColor = Color.Empty;
            objectListView1.IncludeColumnHeadersInCopy = true;
            objectListView1.LargeImageList = imageList2;
            objectListView1.Location = new Point(0, 0);
            objectListView1.Name = "objectListView1";
            objectListView1.ShowGroups = false;
            objectListView1.ShowImagesOnSubItems = true;
            objectListView1.Size = new Size(841, 169);
            objectListView1.SmallImageList = imageList2;
            objectListView1.TabIndex = 3;
            objectListView1.UseCompatibleStateImageBehavior = false;
            objectListView1.View = View.Details;
            objectListView1.VirtualMode = true;
            objectListView1.SelectedIndexChanged += new EventHandler(objectListView1_SelectedIndexChanged);
            // cPath1
            cPath1.AspectName = "cPath";
            cPath1.ButtonMaxWidth = 222;
            cPath1.Groupable = false;
            cPath1.HeaderCheckBoxUpdatesRowCheckBoxes = false;
            cPath1.HeaderForeColor = Color.FromArgb(192, 192, 255);
            cPath1.Text = "";
            cPath1.Width = 0;
            // Att1
            Att1.AspectName = "";
            Att1.ButtonMaxWidth = 333;
            Att1.HeaderImageKey = "Attachment";
            Att1.ImageAspectName = "";
            Att1.Text = "";
            Att1.ToolTipText = "Attachment";
            Att1.Width = 49;
            // Mail1
            Mail1.AspectName = "";
            Mail1.Groupable = false;
            Mail1.HeaderImageKey = "Unread";
            Mail1.ImageAspectName = "";
            Mail1.Sortable = false;
            Mail1.Text = "";
            Mail1.TextAlign = HorizontalAlignment.Center;
            Mail1.Width = 42;
            // From1
            From1.AspectName = "szFrom";
            From1.Text = "From";
            From1.Width = 260;
            // Subject1
            Subject1.AspectName = "szSubject";
            Subject1.FillsFreeSpace = true;
            Subject1.Text = "Subject";
            Subject1.Width = 260;
            // Date1
            Date1.AspectName = "szDate";
            Date1.Text = "Date";
            Date1.Width = 140;
            // contextMenuStrip1
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { exportListItemsToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(162, 26);
            // exportListItemsToolStripMenuItem
            exportListItemsToolStripMenuItem.Image = Properties.Resources.Export;
            exportListItemsToolStripMenuItem.Name = "exportListItemsToolStripMenuItem";
            exportListItemsToolStripMenuItem.Size = new Size(161, 22);
            exportListItemsToolStripMenuItem.Text = "Export List Items";
            exportListItemsToolStripMenuItem.Click += new EventHandler(exportListItemsToolStripMenuItem_Click);
            // imageList2
            imageList2.ImageStream = (ImageListStreamer)resources.GetObject("imageList2.ImageStream");
            imageList2.TransparentColor = Color.Transparent;
            imageList2.Images.SetKeyName(0, "UnRead");
            imageList2.Images.SetKeyName(1, "Read");
            imageList2.Images.SetKeyName(2, "Attachment");
            imageList2.Images.SetKeyName(3, "cal");
            imageList2.Images.SetKeyName(4, "con");
            imageList2.Images.SetKeyName(5, "jou");
            imageList2.Images.SetKeyName(6, "not");
            imageList2.Images.SetKeyName(7, "task");
            // textBoxszCc
            textBoxszCc.AutoSize = true;
            textBoxszCc.BackColor = Color.Transparent;
            textBoxszCc.Location = new Point(62, 57);
            textBoxszCc.Name = "textBoxszCc";
            textBoxszCc.Size = new Size(46, 13);
            textBoxszCc.TabIndex = 9;
            textBoxszCc.Text = "-------------";
            // textBoxszTo
            textBoxszTo.AutoSize = true;
            textBoxszTo.BackColor = Color.Transparent;
            textBoxszTo.Location = new Point(62, 38);
            textBoxszTo.Name = "textBoxszTo";
            textBoxszTo.Size = new Size(46, 13);
            textBoxszTo.TabIndex = 8;
            textBoxszTo.Text = "-------------";
            // LSubject
            LSubject.AutoSize = true;
            LSubject.BackColor = Color.Transparent;
            LSubject.Location = new Point(62, 20);
            LSubject.Name = "LSubject";
            LSubject.Size = new Size(46, 13);
            LSubject.TabIndex = 7;
            LSubject.Text = "-------------";
            // LFrom
            LFrom.AutoSize = true;
            LFrom.BackColor = Color.Transparent;
            LFrom.Location = new Point(62, 4);
            LFrom.Name = "LFrom";
            LFrom.Size = new Size(46, 13);
            LFrom.TabIndex = 6;
            LFrom.Text = "-------------";
            // LDate
            LDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            LDate.AutoSize = true;
            LDate.BackColor = Color.Transparent;
            LDate.Location = new Point(667, 4);
            LDate.Name = "LDate";
            LDate.Size = new Size(46, 13);
            LDate.TabIndex = 5;
            LDate.Text = "-------------";
            // label6
            label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label6.AutoSize = true;
            label6.BackColor = Color.Transparent;
            label6.Location = new Point(632, 4);
            label6.Name = "label6";
            label6.Size = new Size(39, 13);
            label6.TabIndex = 4;
            label6.Text = "Date : ";
            // label5
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Location = new Point(4, 56);
            label5.Name = "label5";
            label5.Size = new Size(29, 13);
            label5.TabIndex = 3;
            label5.Text = "Cc : ";
            // label4
            label4.AutoSize = true;
            label4.BackColor = Color.Transparent;
            label4.Location = new Point(4, 38);
            label4.Name = "label4";
            label4.Size = new Size(29, 13);
            label4.TabIndex = 2;
            label4.Text = "To : ";
            // label3
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Location = new Point(4, 20);
            label3.Name = "label3";
            label3.Size = new Size(52, 13);
            label3.TabIndex = 1;
            label3.Text = "Subject : ";
            // label2
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Location = new Point(4, 4);
            label2.Name = "label2";
            label2.Size = new Size(39, 13);
            label2.TabIndex = 0;
            label2.Text = "From : ";
            // webBrowser1
            webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            webBrowser1.Location = new Point(-1, 112);
            webBrowser1.MinimumSize = new Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.Size = new Size(840, 274);
            webBrowser1.TabIndex = 0;
            // pictureBox1
            pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(887, 30);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(194, 49);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;
            // toolStrip1
            toolStrip1.AutoSize = false;
            toolStrip1.BackgroundImage = Properties.Resources.headerbg;
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButtonOpen, toolStripSeparator1, toolStripButtonOnline, toolStripSeparator6, toolStripButtonExport, toolStripSeparator2, 
                toolStripButton1, toolStripSeparator4, toolStripButtonExchange, toolStripSeparator8, toolStripButtonBuyNow, toolStripSeparator3, toolStripButton2, toolStripSeparator7, 
                toolStripButtonHelp, toolStripSeparator5, toolStripButtonExit });
            toolStrip1.Location = new Point(0, 24);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.RenderMode = ToolStripRenderMode.Professional;
            toolStrip1.Size = new Size(1105, 60);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // toolStripButtonOpen
            toolStripButtonOpen.Image = Properties.Resources.open;
            toolStripButtonOpen.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonOpen.ImageTransparentColor = Color.Magenta;
            toolStripButtonOpen.Name = "toolStripButtonOpen";
            toolStripButtonOpen.Size = new Size(99, 57);
            toolStripButtonOpen.Text = "      Open TGZ      ";
            toolStripButtonOpen.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonOpen.Click += new EventHandler(toolStripButtonOpen_Click);
            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 60);
            // toolStripButtonOnline
            toolStripButtonOnline.Image = (Image)resources.GetObject("toolStripButtonOnline.Image");
            toolStripButtonOnline.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonOnline.ImageTransparentColor = Color.Magenta;
            toolStripButtonOnline.Name = "toolStripButtonOnline";
            toolStripButtonOnline.Size = new Size(105, 57);
            toolStripButtonOnline.Text = "   Online Zimbra   ";
            toolStripButtonOnline.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonOnline.Click += new EventHandler(toolStripButton2_Click);
            // toolStripSeparator6
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size(6, 60);
            // toolStripButtonExport
            toolStripButtonExport.Image = Properties.Resources.Export;
            toolStripButtonExport.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonExport.ImageTransparentColor = Color.Magenta;
            toolStripButtonExport.Name = "toolStripButtonExport";
            toolStripButtonExport.Size = new Size(127, 57);
            toolStripButtonExport.Text = "         Export Now         ";
            toolStripButtonExport.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonExport.Click += new EventHandler(toolStripButtonExport_Click);
            // toolStripSeparator2
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 60);
            // toolStripButton1
            toolStripButton1.Image = (Image)resources.GetObject("toolStripButton1.Image");
            toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButton1.ImageTransparentColor = Color.Magenta;
            toolStripButton1.Name = "toolStripButton1";
            toolStripButton1.Size = new Size(97, 57);
            toolStripButton1.Text = "      Office365      ";
            toolStripButton1.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButton1.Click += new EventHandler(toolStripButton1_Click);
            // toolStripSeparator4
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(6, 60);
            // toolStripButtonExchange
            toolStripButtonExchange.Image = (Image)resources.GetObject("toolStripButtonExchange.Image");
            toolStripButtonExchange.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonExchange.ImageTransparentColor = Color.Magenta;
            toolStripButtonExchange.Name = "toolStripButtonExchange";
            toolStripButtonExchange.Size = new Size(74, 57);
            toolStripButtonExchange.Text = "  Exchange  ";
            toolStripButtonExchange.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonExchange.Click += new EventHandler(toolStripButtonExchange_Click);
            // toolStripSeparator8
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new Size(6, 60);
            // toolStripButtonBuyNow
            toolStripButtonBuyNow.Image = (Image)resources.GetObject("toolStripButtonBuyNow.Image");
            toolStripButtonBuyNow.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonBuyNow.ImageTransparentColor = Color.Magenta;
            toolStripButtonBuyNow.Name = "toolStripButtonBuyNow";
            toolStripButtonBuyNow.Size = new Size(78, 57);
            toolStripButtonBuyNow.Text = "      Gmail      ";
            toolStripButtonBuyNow.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonBuyNow.Click += new EventHandler(toolStripButtonBuyNow_Click);
            // toolStripSeparator3
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 60);
            // toolStripButton2
            toolStripButton2.Image = (Image)resources.GetObject("toolStripButton2.Image");
            toolStripButton2.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButton2.ImageTransparentColor = Color.Magenta;
            toolStripButton2.Name = "toolStripButton2";
            toolStripButton2.Size = new Size(104, 57);
            toolStripButton2.Text = "     Registration     ";
            toolStripButton2.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButton2.Click += new EventHandler(toolStripButton2_Click_1);
            // toolStripSeparator7
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(6, 60);
            toolStripSeparator7.Visible = false;
            // toolStripButtonHelp
            toolStripButtonHelp.Image = Properties.Resources.Help;
            toolStripButtonHelp.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonHelp.ImageTransparentColor = Color.Magenta;
            toolStripButtonHelp.Name = "toolStripButtonHelp";
            toolStripButtonHelp.Size = new Size(72, 57);
            toolStripButtonHelp.Text = "      Help      ";
            toolStripButtonHelp.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonHelp.Visible = false;
            toolStripButtonHelp.Click += new EventHandler(toolStripButtonHelp_Click);
            // toolStripSeparator5
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(6, 60);
            toolStripSeparator5.Visible = false;
            // toolStripButtonExit
            toolStripButtonExit.Image = Properties.Resources.exit;
            toolStripButtonExit.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonExit.ImageTransparentColor = Color.Magenta;
            toolStripButtonExit.Name = "toolStripButtonExit";
            toolStripButtonExit.Size = new Size(66, 57);
            toolStripButtonExit.Text = "      Exit      ";
            toolStripButtonExit.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonExit.Visible = false;
            toolStripButtonExit.Click += new EventHandler(toolStripButtonExit_Click);
            // panel3
            panel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel3.BackColor = Color.RoyalBlue;
            panel3.Location = new Point(0, 110);
            panel3.Name = "panel3";
            panel3.Size = new Size(841, 1);
            panel3.TabIndex = 20;
            // panel4
            panel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel4.BackColor = SystemColors.ActiveCaption;
            panel4.Location = new Point(1, 72);
            panel4.Name = "panel4";
            panel4.Size = new Size(842, 1);
            panel4.TabIndex = 21;
            // listView1
            listView1.Alignment = ListViewAlignment.Left;
            listView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            listView1.BackColor = Color.Lavender;
            listView1.BorderStyle = BorderStyle.None;
            listView1.HideSelection = false;
            listView1.Location = new Point(3, 75);
            listView1.Name = "listView1";
            listView1.Scrollable = false;
            listView1.Size = new Size(842, 33);
            listView1.TabIndex = 19;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Tile;
            // panel5
            panel5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel5.BackColor = SystemColors.ButtonFace;
            panel5.BackgroundImage = Properties.Resources.headerbg;
            panel5.Controls.Add(Progresspanel6);
            panel5.Controls.Add(textBoxszCc);
            panel5.Controls.Add(textBoxszTo);
            panel5.Controls.Add(LSubject);
            panel5.Controls.Add(LFrom);
            panel5.Controls.Add(LDate);
            panel5.Controls.Add(label6);
            panel5.Controls.Add(label5);
            panel5.Controls.Add(label4);
            panel5.Controls.Add(label3);
            panel5.Controls.Add(label2);
            panel5.Location = new Point(-1, 0);
            panel5.Name = "panel5";
            panel5.Size = new Size(842, 72);
            panel5.TabIndex = 22;
            // Progresspanel6
            Progresspanel6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Progresspanel6.BorderStyle = BorderStyle.FixedSingle;
            Progresspanel6.Controls.Add(button1Stop);
            Progresspanel6.Controls.Add(loadingCircle);
            Progresspanel6.Controls.Add(loadingStatus);
            Progresspanel6.Location = new Point(399, 20);
            Progresspanel6.Name = "Progresspanel6";
            Progresspanel6.Size = new Size(434, 39);
            Progresspanel6.TabIndex = 11;
            Progresspanel6.Visible = false;
            // button1Stop
            button1Stop.FlatStyle = FlatStyle.Flat;
            button1Stop.Location = new Point(336, 7);
            button1Stop.Name = "button1Stop";
            button1Stop.Size = new Size(93, 23);
            button1Stop.TabIndex = 16;
            button1Stop.Text = "Stop Process";
            button1Stop.UseVisualStyleBackColor = true;
            button1Stop.Visible = false;
            button1Stop.Click += new EventHandler(button1Stop_Click);
            // loadingCircle
            loadingCircle.Active = false;
            loadingCircle.BackColor = Color.Transparent;
            loadingCircle.Color = Color.DarkGray;
            loadingCircle.ForeColor = SystemColors.HotTrack;
            loadingCircle.InnerCircleRadius = 5;
            loadingCircle.Location = new Point(9, 3);
            loadingCircle.Name = "loadingCircle";
            loadingCircle.NumberSpoke = 12;
            loadingCircle.OuterCircleRadius = 11;
            loadingCircle.RotationSpeed = 80;
            loadingCircle.Size = new Size(46, 33);
            loadingCircle.SpokeThickness = 2;
            loadingCircle.StylePreset = LoadingCircle.StylePresets.MacOSX;
            loadingCircle.TabIndex = 15;
            loadingCircle.Text = "loadingCircle";
            // loadingStatus
            loadingStatus.AutoSize = true;
            loadingStatus.Location = new Point(57, 12);
            loadingStatus.Name = "loadingStatus";
            loadingStatus.Size = new Size(160, 13);
            loadingStatus.TabIndex = 0;
            loadingStatus.Text = "Please wait ... Loading Message";
            // outlookBar1
            outlookBar1.BackColor = SystemColors.Highlight;
            outlookBar1.BackgroundImage = Properties.Resources.headerbg;
            outlookBar1.ButtonHeight = 40;
            outlookBarButton1.Enabled = true;
            outlookBarButton1.Image = Properties.Resources.Mails;
            outlookBarButton1.Tag = null;
            outlookBarButton1.Text = "Mails";
            outlookBarButton2.Enabled = true;
            outlookBarButton2.Image = Properties.Resources.Contacts;
            outlookBarButton2.Tag = null;
            outlookBarButton2.Text = "Contacts";
            outlookBarButton3.Enabled = true;
            outlookBarButton3.Image = Properties.Resources.calendar;
            outlookBarButton3.Tag = null;
            outlookBarButton3.Text = "Calendar";
            outlookBarButton4.Enabled = true;
            outlookBarButton4.Image = Properties.Resources.tasks;
            outlookBarButton4.Tag = null;
            outlookBarButton4.Text = "Tasks";
            outlookBarButton5.Enabled = true;
            outlookBarButton5.Image = Properties.Resources.notes;
            outlookBarButton5.Tag = null;
            outlookBarButton5.Text = "Notes";
            outlookBarButton6.Enabled = true;
            outlookBarButton6.Image = Properties.Resources.journal;
            outlookBarButton6.Tag = null;
            outlookBarButton6.Text = "Journal";
            outlookBar1.Buttons.Add(outlookBarButton1);
            outlookBar1.Buttons.Add(outlookBarButton2);
            outlookBar1.Buttons.Add(outlookBarButton3);
            outlookBar1.Buttons.Add(outlookBarButton4);
            outlookBar1.Buttons.Add(outlookBarButton5);
            outlookBar1.Buttons.Add(outlookBarButton6);
            outlookBar1.Cursor = Cursors.Hand;
            outlookBar1.Dock = DockStyle.Fill;
            outlookBar1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            outlookBar1.GradientButtonHoverDark = Color.FromArgb(247, 192, 91);
            outlookBar1.GradientButtonHoverLight = Color.FromArgb(255, 255, 220);
            outlookBar1.GradientButtonNormalDark = Color.LightSteelBlue;
            outlookBar1.GradientButtonNormalLight = Color.FromArgb(222, 239, 246);
            outlookBar1.GradientButtonSelectedDark = Color.FromArgb(239, 150, 21);
            outlookBar1.GradientButtonSelectedLight = Color.FromArgb(251, 230, 148);
            outlookBar1.Location = new Point(0, 0);
            outlookBar1.Name = "outlookBar1";
            outlookBar1.SelectedButton = null;
            outlookBar1.Size = new Size(248, 255);
            outlookBar1.TabIndex = 0;
            outlookBar1.Click += new OutlookBar.ButtonClickEventHandler(outlookBar1_Click);
            outlookBar1.Load += new EventHandler(outlookBar1_Load);
            // Form1
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1105, 678);
            Controls.Add(pictureBox1);
            Controls.Add(splitContainer1);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CalviTro Zimbra Converter";
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(Form1_Load);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer3).EndInit();
            splitContainer3.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)objectListView1).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            Progresspanel6.ResumeLayout(false);
            Progresspanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Disposes the window's components along with the form.
        /// </summary>
        /// <param name="disposing">true when called from Dispose()</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem buyNowToolStripMenuItem;
        private ToolStripMenuItem softwareHelpToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar progressBar1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer3;
        private Panel panel2;
        private TreeView treeView1;
        private ImageList imageList1;
        private Panel panel1;
        private Label label1;
        private SplitContainer splitContainer2;
        private FastObjectListView objectListView1;
        private OLVColumn cPath1;
        private OLVColumn Att1;
        private OLVColumn Mail1;
        private OLVColumn From1;
        private OLVColumn Subject1;
        private OLVColumn Date1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem exportListItemsToolStripMenuItem;
        private ImageList imageList2;
        private Label textBoxszCc;
        private Label textBoxszTo;
        private Label LSubject;
        private Label LFrom;
        private Label LDate;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private WebBrowser webBrowser1;
        private PictureBox pictureBox1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonOpen;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonOnline;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButtonExport;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButtonExchange;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton toolStripButtonBuyNow;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonExit;
        private Panel panel3;
        private Panel panel4;
        private ListView listView1;
        private Panel panel5;
        private Panel Progresspanel6;
        private Button button1Stop;
        private LoadingCircle loadingCircle;
        private Label loadingStatus;
        private OutlookBar outlookBar1;
    }
}
