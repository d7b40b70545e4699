namespace DeflexionV4
{
    partial class frmMain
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuGame = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewGame = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImhotep = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDynasty = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCurrentBoard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLoadGame = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveGame = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStopGame = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuComputer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuComputerOff = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuComputerGolden = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuComputerSilver = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLevel1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLevel2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLevel3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuComputerSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.picBoard = new System.Windows.Forms.PictureBox();
            this.picPreview = new System.Windows.Forms.PictureBox();
            this.btnRotateLeft = new System.Windows.Forms.Button();
            this.btnRotateRight = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tmrFire = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picBoard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuGame,
            this.mnuComputer});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(680, 24);
            // 
            // mnuGame
            // 
            this.mnuGame.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewGame,
            this.mnuLoadGame,
            this.mnuSaveGame,
            this.mnuStopGame,
            this.mnuExit});
            this.mnuGame.Name = "mnuGame";
            this.mnuGame.Text = "&Game";
            // 
            // mnuNewGame
            // 
            this.mnuNewGame.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDefault,
            this.mnuImhotep,
            this.mnuDynasty,
            this.mnuCurrentBoard});
            this.mnuNewGame.Name = "mnuNewGame";
            this.mnuNewGame.Text = "&New game";
            // 
            // mnuDefault
            // 
            this.mnuDefault.Name = "mnuDefault";
            this.mnuDefault.Tag = "0";
            this.mnuDefault.Text = "&Default";
            this.mnuDefault.Click += new System.EventHandler(this.mnuLayout_Click);
            // 
            // mnuImhotep
            // 
            this.mnuImhotep.Name = "mnuImhotep";
            this.mnuImhotep.Tag = "1";
            this.mnuImhotep.Text = "&IMHOTEP";
            this.mnuImhotep.Click += new System.EventHandler(this.mnuLayout_Click);
            // 
            // mnuDynasty
            // 
            this.mnuDynasty.Name = "mnuDynasty";
            this.mnuDynasty.Tag = "2";
            this.mnuDynasty.Text = "D&YNASTY";
            this.mnuDynasty.Click += new System.EventHandler(this.mnuLayout_Click);
            // 
            // mnuCurrentBoard
            // 
            this.mnuCurrentBoard.Name = "mnuCurrentBoard";
            this.mnuCurrentBoard.Tag = "4";
            this.mnuCurrentBoard.Text = "&Current board";
            this.mnuCurrentBoard.Click += new System.EventHandler(this.mnuLayout_Click);
            // 
            // mnuLoadGame
            // 
            this.mnuLoadGame.Name = "mnuLoadGame";
            this.mnuLoadGame.Tag = "3";
            this.mnuLoadGame.Text = "&Load game...";
            this.mnuLoadGame.Click += new System.EventHandler(this.mnuLayout_Click);
            // 
            // mnuSaveGame
            // 
            this.mnuSaveGame.Name = "mnuSaveGame";
            this.mnuSaveGame.Text = "&Save game...";
            this.mnuSaveGame.Click += new System.EventHandler(this.mnuSaveGame_Click);
            // 
            // mnuStopGame
            // 
            this.mnuStopGame.Name = "mnuStopGame";
            this.mnuStopGame.Text = "S&top game";
            this.mnuStopGame.Click += new System.EventHandler(this.mnuStopGame_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuComputer
            // 
            this.mnuComputer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuComputerOff,
            this.mnuComputerGolden,
            this.mnuComputerSilver,
            this.mnuComputerSeparator,
            this.mnuLevel1,
            this.mnuLevel2,
            this.mnuLevel3});
            this.mnuComputer.Name = "mnuComputer";
            this.mnuComputer.Text = "&Computer";
            // 
            // mnuComputerOff
            // 
            this.mnuComputerOff.Checked = true;
            this.mnuComputerOff.Name = "mnuComputerOff";
            this.mnuComputerOff.Text = "&Off";
            this.mnuComputerOff.Click += new System.EventHandler(this.mnuComputerPlayer_Click);
            // 
            // mnuComputerGolden
            // 
            this.mnuComputerGolden.Name = "mnuComputerGolden";
            this.mnuComputerGolden.Text = "Plays &Golden";
            this.mnuComputerGolden.Click += new System.EventHandler(this.mnuComputerPlayer_Click);
            // 
            // mnuComputerSilver
            // 
            this.mnuComputerSilver.Name = "mnuComputerSilver";
            this.mnuComputerSilver.Text = "Plays &Silver";
            this.mnuComputerSilver.Click += new System.EventHandler(this.mnuComputerPlayer_Click);
            // 
            // mnuLevel1
            // 
            this.mnuLevel1.Checked = true;
            this.mnuLevel1.Name = "mnuLevel1";
            this.mnuLevel1.Text = "Level &1";
            this.mnuLevel1.Click += new System.EventHandler(this.mnuLevel_Click);
            // 
            // mnuLevel2
            // 
            this.mnuLevel2.Name = "mnuLevel2";
            this.mnuLevel2.Text = "Level &2";
            this.mnuLevel2.Click += new System.EventHandler(this.mnuLevel_Click);
            // 
            // mnuLevel3
            // 
            this.mnuLevel3.Name = "mnuLevel3";
            this.mnuLevel3.Text = "Level &3";
            this.mnuLevel3.Click += new System.EventHandler(this.mnuLevel_Click);
            // 
            // picBoard
            // 
            this.picBoard.Location = new System.Drawing.Point(0, 24);
            this.picBoard.Name = "picBoard";
            this.picBoard.Size = new System.Drawing.Size(600, 500);
            this.picBoard.TabStop = false;
            this.picBoard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBoard_MouseDown);
            this.picBoard.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBoard_MouseMove);
            this.picBoard.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picBoard_MouseUp);
            // 
            // picPreview
            // 
            this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picPreview.Location = new System.Drawing.Point(614, 34);
            this.picPreview.Name = "picPreview";
            this.picPreview.Size = new System.Drawing.Size(52, 52);
            this.picPreview.TabStop = false;
            // 
            // btnRotateLeft
            // 
            this.btnRotateLeft.Location = new System.Drawing.Point(610, 100);
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.Size = new System.Drawing.Size(60, 23);
            this.btnRotateLeft.Tag = "-90";
            this.btnRotateLeft.Text = "-90";
            this.btnRotateLeft.Click += new System.EventHandler(this.btnRotate_Click);
            // 
            // btnRotateRight
            // 
            this.btnRotateRight.Location = new System.Drawing.Point(610, 130);
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.Size = new System.Drawing.Size(60, 23);
            this.btnRotateRight.Tag = "90";
            this.btnRotateRight.Text = "+90";
            this.btnRotateRight.Click += new System.EventHandler(this.btnRotate_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(4, 528);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(670, 18);
            // 
            // tmrFire
            // 
            this.tmrFire.Interval = 1000;
            this.tmrFire.Tick += new System.EventHandler(this.tmrFire_Tick);
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(680, 550);
            this.Controls.Add(this.picBoard);
            this.Controls.Add(this.picPreview);
            this.Controls.Add(this.btnRotateLeft);
            this.Controls.Add(this.btnRotateRight);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "Deflexion";
            ((System.ComponentModel.ISupportInitialize)(this.picBoard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuGame;
        private System.Windows.Forms.ToolStripMenuItem mnuNewGame;
        private System.Windows.Forms.ToolStripMenuItem mnuDefault;
        private System.Windows.Forms.ToolStripMenuItem mnuImhotep;
        private System.Windows.Forms.ToolStripMenuItem mnuDynasty;
        private System.Windows.Forms.ToolStripMenuItem mnuCurrentBoard;
        private System.Windows.Forms.ToolStripMenuItem mnuLoadGame;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveGame;
        private System.Windows.Forms.ToolStripMenuItem mnuStopGame;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuComputer;
        private System.Windows.Forms.ToolStripMenuItem mnuComputerOff;
        private System.Windows.Forms.ToolStripMenuItem mnuComputerGolden;
        private System.Windows.Forms.ToolStripMenuItem mnuComputerSilver;
        private System.Windows.Forms.ToolStripMenuItem mnuLevel1;
        private System.Windows.Forms.ToolStripMenuItem mnuLevel2;
        private System.Windows.Forms.ToolStripMenuItem mnuLevel3;
        private System.Windows.Forms.ToolStripSeparator mnuComputerSeparator;
        private System.Windows.Forms.PictureBox picBoard;
        private System.Windows.Forms.PictureBox picPreview;
        private System.Windows.Forms.Button btnRotateLeft;
        private System.Windows.Forms.Button btnRotateRight;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer tmrFire;
    }
}
