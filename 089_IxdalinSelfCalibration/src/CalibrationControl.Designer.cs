using Ixdalin.Controls;
using Ixdalin.SelfCalibration.Controls;
using Ixdalin.SelfCalibration.ImageProcessing;
using Ixdalin.SelfCalibration.Utilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration
{
	public class CalibrationControl : UserControl, ICarouselPageProvider
	{
		private IContainer components;
		private Panel mainPanel_;
		private SplitContainer basicSplitter_;
		private Slider2D lensSlider_;
		private Label label2;
		private Slider2D scaleSlider_;
		private Label equalLbl_;
		private NumericUpDown sizeBox_;
		private Label label3;
		private Slider2D contrastSlider_;
		private Panel parameterCtrl_;
		private Canvas mvideo_;
		private Carousel carousel_;
		private Panel lensCorrectionPanel_;
		private Label label5;
		private Slider2D contrastSlider2_;
		private Label label1;
		private Panel calibrationPanel_;
		private Label label7;
		private CheckButton eraserBtn2_;
		private CheckButton sensibleAreaBtn2_;
		private CheckButton editLineBtn2_;
		private CheckButton calibBtn_;
		private CheckButton autoLensBtn_;
		private Panel verifyPanel_;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private Label label8;
		private Button resetLens_;
		private Button resetCalibr_;
		private CheckButton sensibleAreaBtn_;
		private ToolTip mainToolTip_;
		private Button exportBtn_;
		private Label label10;
		private SplitContainer expertSplitter_;
		private ToolStripContainer toolStripContainer1;
		private ComboBox exportCbx_;
		private Button newImageBtn_;
		private CheckBox showRectifiedChk_;
		private GroupBox groupBox4;
		private GroupBox groupBox3;
		private CheckBox tglOrientationBtn_;
		private TextBox boxText;

		public EventHandler ExportClicked;
		public CalibrationControl.FirstFrameReceivedHandler FirstFrameReceived;

		private float boxScaling_;
		private bool mutex_;
		private CalibrationStageController controller_;
		private int time_;
		private bool impertialUnits_;
		private bool disposed;
		private System.Windows.Forms.Timer renderTimer_;
		private Thread updateThread_;
		private Mutex updateMutex_;
		private bool stopThread_;
		private Stopwatch watch_;
		private CalibrationControl.ExportType exportMode_;
		private Process explorer_;
		private Ixdalin.SelfCalibration.ImageProcessing.AutoScaleMode lastAutoScaleMode_;
		private BasicCarouselPage[] pages_;
		private BasicCarouselPage lensCorrectionPage_;
		private BasicCarouselPage calibrationPage_;
		private BasicCarouselPage verifyPage_;
		private IImageStream stream_;
		private bool onlyOverlay_ = true;
		private bool update_ = true;
		private int lastImage_ = -1;
		private FrameProcessor.ToolStates toolState_ = FrameProcessor.ToolStates.Undefined;

		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			this.AbortAll();
			for (int attempt = 0; attempt < 15; attempt++)
			{
				if (this.controller_ == null)
				{
					break;
				}
				Thread.Sleep(100);
			}
			if (this.controller_ != null)
			{
				return;
			}
			this.disposed = true;
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
				if (this.mainToolTip_ != null)
				{
					this.mainToolTip_.Dispose();
				}
				if (this.expertSplitter_ != null)
				{
					this.expertSplitter_.Dispose();
				}
				if (this.mainPanel_ != null)
				{
					this.mainPanel_.Dispose();
				}
				if (this.basicSplitter_ != null)
				{
					this.basicSplitter_.Dispose();
				}
				if (this.newImageBtn_ != null)
				{
					this.newImageBtn_.Dispose();
				}
				if (this.calibrationPanel_ != null)
				{
					this.calibrationPanel_.Dispose();
				}
				if (this.resetCalibr_ != null)
				{
					this.resetCalibr_.Dispose();
				}
				if (this.groupBox2 != null)
				{
					this.groupBox2.Dispose();
				}
				if (this.label3 != null)
				{
					this.label3.Dispose();
				}
				if (this.label7 != null)
				{
					this.label7.Dispose();
				}
				if (this.lensCorrectionPanel_ != null)
				{
					this.lensCorrectionPanel_.Dispose();
				}
				if (this.resetLens_ != null)
				{
					this.resetLens_.Dispose();
				}
				if (this.groupBox1 != null)
				{
					this.groupBox1.Dispose();
				}
				if (this.label1 != null)
				{
					this.label1.Dispose();
				}
				if (this.label5 != null)
				{
					this.label5.Dispose();
				}
				if (this.label8 != null)
				{
					this.label8.Dispose();
				}
				if (this.verifyPanel_ != null)
				{
					this.verifyPanel_.Dispose();
				}
				if (this.groupBox4 != null)
				{
					this.groupBox4.Dispose();
				}
				if (this.tglOrientationBtn_ != null)
				{
					this.tglOrientationBtn_.Dispose();
				}
				if (this.label10 != null)
				{
					this.label10.Dispose();
				}
				if (this.showRectifiedChk_ != null)
				{
					this.showRectifiedChk_.Dispose();
				}
				if (this.sizeBox_ != null)
				{
					this.sizeBox_.Dispose();
				}
				if (this.equalLbl_ != null)
				{
					this.equalLbl_.Dispose();
				}
				if (this.label2 != null)
				{
					this.label2.Dispose();
				}
				if (this.exportCbx_ != null)
				{
					this.exportCbx_.Dispose();
				}
				if (this.groupBox3 != null)
				{
					this.groupBox3.Dispose();
				}
				if (this.parameterCtrl_ != null)
				{
					this.parameterCtrl_.Dispose();
				}
				if (this.exportBtn_ != null)
				{
					this.exportBtn_.Dispose();
				}
				if (this.toolStripContainer1 != null)
				{
					this.toolStripContainer1.Dispose();
				}
				if (this.mvideo_ != null)
				{
					this.mvideo_.Dispose();
				}
				if (this.sensibleAreaBtn_ != null)
				{
					this.sensibleAreaBtn_.Dispose();
				}
				if (this.eraserBtn2_ != null)
				{
					this.eraserBtn2_.Dispose();
				}
				if (this.contrastSlider_ != null)
				{
					this.contrastSlider_.Dispose();
				}
				if (this.editLineBtn2_ != null)
				{
					this.editLineBtn2_.Dispose();
				}
				if (this.calibBtn_ != null)
				{
					this.calibBtn_.Dispose();
				}
				if (this.scaleSlider_ != null)
				{
					this.scaleSlider_.Dispose();
				}
				if (this.lensSlider_ != null)
				{
					this.lensSlider_.Dispose();
				}
				if (this.contrastSlider2_ != null)
				{
					this.contrastSlider2_.Dispose();
				}
				if (this.sensibleAreaBtn2_ != null)
				{
					this.sensibleAreaBtn2_.Dispose();
				}
				if (this.autoLensBtn_ != null)
				{
					this.autoLensBtn_.Dispose();
				}
				if (this.carousel_ != null)
				{
					this.carousel_.Dispose();
				}
				if (this.boxText != null)
				{
					this.boxText.Dispose();
				}
				this.Controls.Clear();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.mainToolTip_ = new ToolTip(this.components);
			this.expertSplitter_ = new SplitContainer();
			this.mainPanel_ = new Panel();
			this.basicSplitter_ = new SplitContainer();
			this.newImageBtn_ = new Button();
			this.calibrationPanel_ = new Panel();
			this.resetCalibr_ = new Button();
			this.groupBox2 = new GroupBox();
			this.label3 = new Label();
			this.label7 = new Label();
			this.lensCorrectionPanel_ = new Panel();
			this.resetLens_ = new Button();
			this.groupBox1 = new GroupBox();
			this.label1 = new Label();
			this.label5 = new Label();
			this.label8 = new Label();
			this.verifyPanel_ = new Panel();
			this.groupBox4 = new GroupBox();
			this.tglOrientationBtn_ = new CheckBox();
			this.label10 = new Label();
			this.showRectifiedChk_ = new CheckBox();
			this.sizeBox_ = new NumericUpDown();
			this.equalLbl_ = new Label();
			this.label2 = new Label();
			this.exportCbx_ = new ComboBox();
			this.groupBox3 = new GroupBox();
			this.parameterCtrl_ = new Panel();
			this.exportBtn_ = new Button();
			this.toolStripContainer1 = new ToolStripContainer();
			this.mvideo_ = new Canvas();
			this.sensibleAreaBtn_ = new CheckButton();
			this.eraserBtn2_ = new CheckButton();
			this.contrastSlider_ = new Slider2D();
			this.editLineBtn2_ = new CheckButton();
			this.calibBtn_ = new CheckButton();
			this.scaleSlider_ = new Slider2D();
			this.lensSlider_ = new Slider2D();
			this.contrastSlider2_ = new Slider2D();
			this.sensibleAreaBtn2_ = new CheckButton();
			this.autoLensBtn_ = new CheckButton();
			this.carousel_ = new Carousel();
			this.boxText = new TextBox();
			this.expertSplitter_.Panel2.SuspendLayout();
			this.expertSplitter_.SuspendLayout();
			this.mainPanel_.SuspendLayout();
			this.basicSplitter_.Panel1.SuspendLayout();
			this.basicSplitter_.Panel2.SuspendLayout();
			this.basicSplitter_.SuspendLayout();
			this.calibrationPanel_.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.lensCorrectionPanel_.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.verifyPanel_.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((ISupportInitialize)this.sizeBox_).BeginInit();
			this.groupBox3.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainToolTip_
			// 
			this.mainToolTip_.AutoPopDelay = 5000;
			this.mainToolTip_.InitialDelay = 5;
			this.mainToolTip_.ReshowDelay = 0;
			this.mainToolTip_.ShowAlways = true;
			// 
			// expertSplitter_
			// 
			this.expertSplitter_.Dock = DockStyle.Fill;
			this.expertSplitter_.Location = new Point(0, 0);
			this.expertSplitter_.Name = "expertSplitter_";
			this.expertSplitter_.Panel2.Controls.Add(this.mainPanel_);
			this.expertSplitter_.Size = new Size(800, 400);
			this.expertSplitter_.SplitterDistance = 181;
			this.expertSplitter_.SplitterWidth = 1;
			this.expertSplitter_.TabIndex = 17;
			// 
			// mainPanel_
			// 
			this.mainPanel_.BackColor = Color.SlateGray;
			this.mainPanel_.Controls.Add(this.basicSplitter_);
			this.mainPanel_.Dock = DockStyle.Fill;
			this.mainPanel_.Location = new Point(0, 0);
			this.mainPanel_.Name = "mainPanel_";
			this.mainPanel_.Padding = new Padding(3);
			this.mainPanel_.Size = new Size(618, 400);
			this.mainPanel_.TabIndex = 2;
			// 
			// basicSplitter_
			// 
			this.basicSplitter_.Dock = DockStyle.Fill;
			this.basicSplitter_.FixedPanel = FixedPanel.Panel2;
			this.basicSplitter_.IsSplitterFixed = true;
			this.basicSplitter_.Location = new Point(3, 3);
			this.basicSplitter_.Margin = new Padding(0);
			this.basicSplitter_.Name = "basicSplitter_";
			this.basicSplitter_.Panel1.Controls.Add(this.newImageBtn_);
			this.basicSplitter_.Panel1.Controls.Add(this.mvideo_);
			this.basicSplitter_.Panel2.Controls.Add(this.calibrationPanel_);
			this.basicSplitter_.Panel2.Controls.Add(this.verifyPanel_);
			this.basicSplitter_.Panel2.Controls.Add(this.lensCorrectionPanel_);
			this.basicSplitter_.Panel2.Controls.Add(this.carousel_);
			this.basicSplitter_.Size = new Size(612, 394);
			this.basicSplitter_.SplitterDistance = 317;
			this.basicSplitter_.SplitterWidth = 5;
			this.basicSplitter_.TabIndex = 2;
			// 
			// newImageBtn_
			// 
			this.newImageBtn_.AutoSize = true;
			this.newImageBtn_.BackColor = Color.Transparent;
			this.newImageBtn_.FlatAppearance.BorderColor = Color.WhiteSmoke;
			this.newImageBtn_.FlatStyle = FlatStyle.Flat;
			this.newImageBtn_.Image = Properties.Resources.reload2;
			this.newImageBtn_.Location = new Point(7, 5);
			this.newImageBtn_.Name = "newImageBtn_";
			this.newImageBtn_.Size = new Size(30, 27);
			this.newImageBtn_.TabIndex = 2;
			this.newImageBtn_.UseVisualStyleBackColor = true;
			this.newImageBtn_.Click += new EventHandler(this.OnRefreshCameraImage);
			// 
			// calibrationPanel_
			// 
			this.calibrationPanel_.BackColor = SystemColors.Control;
			this.calibrationPanel_.Controls.Add(this.resetCalibr_);
			this.calibrationPanel_.Controls.Add(this.groupBox2);
			this.calibrationPanel_.Controls.Add(this.calibBtn_);
			this.calibrationPanel_.Location = new Point(38, 162);
			this.calibrationPanel_.Name = "calibrationPanel_";
			this.calibrationPanel_.Size = new Size(300, 264);
			this.calibrationPanel_.TabIndex = 14;
			// 
			// resetCalibr_
			// 
			this.resetCalibr_.AutoSize = true;
			this.resetCalibr_.Location = new Point(124, 188);
			this.resetCalibr_.Name = "resetCalibr_";
			this.resetCalibr_.Size = new Size(52, 25);
			this.resetCalibr_.TabIndex = 16;
			this.resetCalibr_.Text = "_reset_";
			this.resetCalibr_.Click += new EventHandler(this.OnResetCalibrationClick);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.sensibleAreaBtn_);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.eraserBtn2_);
			this.groupBox2.Controls.Add(this.contrastSlider_);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.editLineBtn2_);
			this.groupBox2.Location = new Point(22, 87);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(263, 95);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(81, 28);
			this.label3.Name = "label3";
			this.label3.Size = new Size(57, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "_linesens_";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new Point(97, 56);
			this.label7.Name = "label7";
			this.label7.Size = new Size(41, 13);
			this.label7.TabIndex = 11;
			this.label7.Text = "_tools_";
			// 
			// lensCorrectionPanel_
			// 
			this.lensCorrectionPanel_.BackColor = SystemColors.Control;
			this.lensCorrectionPanel_.Controls.Add(this.resetLens_);
			this.lensCorrectionPanel_.Controls.Add(this.groupBox1);
			this.lensCorrectionPanel_.Controls.Add(this.autoLensBtn_);
			this.lensCorrectionPanel_.ForeColor = SystemColors.ControlText;
			this.lensCorrectionPanel_.Location = new Point(11, 171);
			this.lensCorrectionPanel_.Name = "lensCorrectionPanel_";
			this.lensCorrectionPanel_.Size = new Size(310, 317);
			this.lensCorrectionPanel_.TabIndex = 13;
			// 
			// resetLens_
			// 
			this.resetLens_.AutoSize = true;
			this.resetLens_.FlatAppearance.BorderColor = Color.DarkGray;
			this.resetLens_.FlatAppearance.CheckedBackColor = Color.Gold;
			this.resetLens_.FlatAppearance.MouseDownBackColor = Color.LightBlue;
			this.resetLens_.FlatAppearance.MouseOverBackColor = Color.LightSkyBlue;
			this.resetLens_.Location = new Point(128, 275);
			this.resetLens_.Name = "resetLens_";
			this.resetLens_.Size = new Size(54, 25);
			this.resetLens_.TabIndex = 14;
			this.resetLens_.Text = "_reset_";
			this.resetLens_.Click += new EventHandler(this.OnResetLensCorrectionClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.lensSlider_);
			this.groupBox1.Controls.Add(this.contrastSlider2_);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.sensibleAreaBtn2_);
			this.groupBox1.Location = new Point(22, 87);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(263, 182);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(86, 122);
			this.label1.Name = "label1";
			this.label1.Size = new Size(52, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "_linesen_";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(84, 24);
			this.label5.Name = "label5";
			this.label5.Size = new Size(54, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "_lensdist_";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new Point(97, 147);
			this.label8.Name = "label8";
			this.label8.Size = new Size(41, 13);
			this.label8.TabIndex = 13;
			this.label8.Text = "_tools_";
			// 
			// verifyPanel_
			// 
			this.verifyPanel_.BackColor = SystemColors.Control;
			this.verifyPanel_.Controls.Add(this.groupBox4);
			this.verifyPanel_.Controls.Add(this.exportCbx_);
			this.verifyPanel_.Controls.Add(this.label10);
			this.verifyPanel_.Controls.Add(this.groupBox3);
			this.verifyPanel_.Location = new Point(56, 159);
			this.verifyPanel_.Name = "verifyPanel_";
			this.verifyPanel_.Size = new Size(300, 357);
			this.verifyPanel_.TabIndex = 16;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.boxText);
			this.groupBox4.Controls.Add(this.tglOrientationBtn_);
			this.groupBox4.Controls.Add(this.scaleSlider_);
			this.groupBox4.Controls.Add(this.showRectifiedChk_);
			this.groupBox4.Controls.Add(this.sizeBox_);
			this.groupBox4.Controls.Add(this.equalLbl_);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Location = new Point(19, 29);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new Size(263, 142);
			this.groupBox4.TabIndex = 19;
			this.groupBox4.TabStop = false;
			// 
			// tglOrientationBtn_
			// 
			this.tglOrientationBtn_.AutoSize = true;
			this.tglOrientationBtn_.Location = new Point(93, 111);
			this.tglOrientationBtn_.Name = "tglOrientationBtn_";
			this.tglOrientationBtn_.Size = new Size(77, 17);
			this.tglOrientationBtn_.TabIndex = 18;
			this.tglOrientationBtn_.Text = "_birdseye_";
			this.tglOrientationBtn_.UseVisualStyleBackColor = true;
			this.tglOrientationBtn_.CheckedChanged += new EventHandler(this.OnToggleViewOrientation);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new Point(79, 13);
			this.label10.Name = "label10";
			this.label10.Size = new Size(61, 13);
			this.label10.TabIndex = 10;
			this.label10.Text = "_boxscale_";
			// 
			// showRectifiedChk_
			// 
			this.showRectifiedChk_.AutoSize = true;
			this.showRectifiedChk_.Location = new Point(102, 88);
			this.showRectifiedChk_.Name = "showRectifiedChk_";
			this.showRectifiedChk_.Size = new Size(63, 17);
			this.showRectifiedChk_.TabIndex = 17;
			this.showRectifiedChk_.Text = "_show_";
			this.showRectifiedChk_.UseVisualStyleBackColor = true;
			this.showRectifiedChk_.Click += new EventHandler(this.OnShowRectifiedImageClick);
			// 
			// sizeBox_
			// 
			this.sizeBox_.DecimalPlaces = 2;
			this.sizeBox_.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
			this.sizeBox_.Location = new Point(163, 56);
			this.sizeBox_.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.sizeBox_.Minimum = new decimal(new int[] { 5, 0, 0, 131072 });
			this.sizeBox_.Name = "sizeBox_";
			this.sizeBox_.Size = new Size(56, 20);
			this.sizeBox_.TabIndex = 7;
			this.sizeBox_.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.sizeBox_.ValueChanged += new EventHandler(this.OnBoxSizeValueChanged);
			// 
			// equalLbl_
			// 
			this.equalLbl_.AutoSize = true;
			this.equalLbl_.Location = new Point(137, 58);
			this.equalLbl_.Name = "equalLbl_";
			this.equalLbl_.Size = new Size(45, 13);
			this.equalLbl_.TabIndex = 9;
			this.equalLbl_.Text = "_equal_";
			this.equalLbl_.Click += new EventHandler(this.OnKeepBoxScalingRationClick);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(77, 58);
			this.label2.Name = "label2";
			this.label2.Size = new Size(54, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "_realsize_";
			// 
			// exportCbx_
			// 
			this.exportCbx_.DropDownStyle = ComboBoxStyle.DropDownList;
			this.exportCbx_.FormattingEnabled = true;
			this.exportCbx_.Location = new Point(49, 333);
			this.exportCbx_.Name = "exportCbx_";
			this.exportCbx_.Size = new Size(201, 21);
			this.exportCbx_.TabIndex = 17;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.parameterCtrl_);
			this.groupBox3.Controls.Add(this.exportBtn_);
			this.groupBox3.Location = new Point(18, 177);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(263, 129);
			this.groupBox3.TabIndex = 18;
			this.groupBox3.TabStop = false;
			// 
			// parameterCtrl_
			// 
			this.parameterCtrl_.Location = new Point(12, 24);
			this.parameterCtrl_.Name = "parameterCtrl_";
			this.parameterCtrl_.Size = new Size(239, 62);
			this.parameterCtrl_.TabIndex = 7;
			// 
			// exportBtn_
			// 
			this.exportBtn_.AutoSize = true;
			this.exportBtn_.Location = new Point(95, 92);
			this.exportBtn_.Name = "exportBtn_";
			this.exportBtn_.Size = new Size(69, 25);
			this.exportBtn_.TabIndex = 16;
			this.exportBtn_.Text = "_export_";
			this.exportBtn_.Click += new EventHandler(this.OnExportButtonClick);
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.ContentPanel.AutoScroll = true;
			this.toolStripContainer1.ContentPanel.Controls.Add(this.expertSplitter_);
			this.toolStripContainer1.ContentPanel.Size = new Size(800, 400);
			this.toolStripContainer1.Dock = DockStyle.Fill;
			this.toolStripContainer1.Location = new Point(0, 0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new Size(800, 400);
			this.toolStripContainer1.TabIndex = 18;
			this.toolStripContainer1.Text = "toolStripContainer1";
			this.toolStripContainer1.TopToolStripPanelVisible = false;
			// 
			// mvideo_
			// 
			this.mvideo_.Dock = DockStyle.Fill;
			this.mvideo_.Location = new Point(0, 0);
			this.mvideo_.Message = "No image loaded.";
			this.mvideo_.Name = "mvideo_";
			this.mvideo_.Size = new Size(317, 394);
			this.mvideo_.TabIndex = 0;
			// 
			// sensibleAreaBtn_
			// 
			this.sensibleAreaBtn_.AccessibleDescription = "";
			this.sensibleAreaBtn_.Appearance = Appearance.Button;
			this.sensibleAreaBtn_.AutoAlign = CheckButton.Alignment.None;
			this.sensibleAreaBtn_.AutoCheck = false;
			this.sensibleAreaBtn_.AutoSize = true;
			this.sensibleAreaBtn_.BackgroundImage = Properties.Resources.sensible_area3;
			this.sensibleAreaBtn_.BackgroundImageLayout = ImageLayout.Center;
			this.sensibleAreaBtn_.Location = new Point(220, 50);
			this.sensibleAreaBtn_.Name = "sensibleAreaBtn_";
			this.sensibleAreaBtn_.Size = new Size(32, 32);
			this.sensibleAreaBtn_.TabIndex = 15;
			this.sensibleAreaBtn_.Click += new EventHandler(this.OnSensibleAreaToolButtonClick);
			// 
			// eraserBtn2_
			// 
			this.eraserBtn2_.Appearance = Appearance.Button;
			this.eraserBtn2_.AutoAlign = CheckButton.Alignment.None;
			this.eraserBtn2_.AutoCheck = false;
			this.eraserBtn2_.AutoSize = true;
			this.eraserBtn2_.BackgroundImage = Properties.Resources.remove_line4;
			this.eraserBtn2_.BackgroundImageLayout = ImageLayout.Center;
			this.eraserBtn2_.Location = new Point(182, 50);
			this.eraserBtn2_.Name = "eraserBtn2_";
			this.eraserBtn2_.Size = new Size(32, 32);
			this.eraserBtn2_.TabIndex = 10;
			this.eraserBtn2_.Click += new EventHandler(this.OnEraserToolButton2Click);
			// 
			// contrastSlider_
			// 
			this.contrastSlider_.Cursor = Cursors.Cross;
			this.contrastSlider_.Location = new Point(144, 26);
			this.contrastSlider_.LockY = true;
			this.contrastSlider_.Maximum = 0d;
			this.contrastSlider_.Minimum = 0d;
			this.contrastSlider_.Name = "contrastSlider_";
			this.contrastSlider_.Size = new Size(108, 18);
			this.contrastSlider_.TabIndex = 5;
			this.contrastSlider_.ValueX = 0.5;
			this.contrastSlider_.ValueY = 0d;
			// 
			// editLineBtn2_
			// 
			this.editLineBtn2_.Appearance = Appearance.Button;
			this.editLineBtn2_.AutoAlign = CheckButton.Alignment.None;
			this.editLineBtn2_.AutoCheck = false;
			this.editLineBtn2_.AutoSize = true;
			this.editLineBtn2_.BackgroundImage = Properties.Resources.add_line2;
			this.editLineBtn2_.BackgroundImageLayout = ImageLayout.Center;
			this.editLineBtn2_.Location = new Point(144, 50);
			this.editLineBtn2_.Name = "editLineBtn2_";
			this.editLineBtn2_.Size = new Size(32, 32);
			this.editLineBtn2_.TabIndex = 8;
			this.editLineBtn2_.Click += new EventHandler(this.OnEditLineToolButtonClick);
			// 
			// calibBtn_
			// 
			this.calibBtn_.Appearance = Appearance.Button;
			this.calibBtn_.AutoAlign = CheckButton.Alignment.Center;
			this.calibBtn_.AutoCheck = false;
			this.calibBtn_.AutoSize = true;
			this.calibBtn_.Location = new Point(118, 19);
			this.calibBtn_.MinimumSize = new Size(0, 40);
			this.calibBtn_.Name = "calibBtn_";
			this.calibBtn_.Size = new Size(65, 40);
			this.calibBtn_.TabIndex = 7;
			this.calibBtn_.Text = "_start_";
			this.calibBtn_.TextAlign = ContentAlignment.MiddleCenter;
			this.calibBtn_.Click += new EventHandler(this.OnCalibrationButtonClick);
			// 
			// scaleSlider_
			// 
			this.scaleSlider_.Cursor = Cursors.Cross;
			this.scaleSlider_.Location = new Point(163, 22);
			this.scaleSlider_.LockY = true;
			this.scaleSlider_.Margin = new Padding(0);
			this.scaleSlider_.Maximum = 0d;
			this.scaleSlider_.Minimum = 0d;
			this.scaleSlider_.Name = "scaleSlider_";
			this.scaleSlider_.Size = new Size(91, 18);
			this.scaleSlider_.TabIndex = 3;
			this.scaleSlider_.ValueX = 0d;
			this.scaleSlider_.ValueY = 0d;
			// 
			// lensSlider_
			// 
			this.lensSlider_.Cursor = Cursors.Cross;
			this.lensSlider_.Location = new Point(144, 19);
			this.lensSlider_.LockY = false;
			this.lensSlider_.Maximum = 0d;
			this.lensSlider_.Minimum = 0d;
			this.lensSlider_.Name = "lensSlider_";
			this.lensSlider_.Size = new Size(101, 94);
			this.lensSlider_.TabIndex = 0;
			this.lensSlider_.ValueX = 0d;
			this.lensSlider_.ValueY = 0d;
			this.lensSlider_.ValueChanged += new Slider2D.ValueChangedHandler(this.OnLensSliderValueChanged);
			// 
			// contrastSlider2_
			// 
			this.contrastSlider2_.Cursor = Cursors.Cross;
			this.contrastSlider2_.Location = new Point(144, 119);
			this.contrastSlider2_.LockY = true;
			this.contrastSlider2_.Maximum = 0d;
			this.contrastSlider2_.Minimum = 0d;
			this.contrastSlider2_.Name = "contrastSlider2_";
			this.contrastSlider2_.Size = new Size(101, 18);
			this.contrastSlider2_.TabIndex = 10;
			this.contrastSlider2_.ValueX = 0.5;
			this.contrastSlider2_.ValueY = 0d;
			// 
			// sensibleAreaBtn2_
			// 
			this.sensibleAreaBtn2_.AccessibleDescription = "";
			this.sensibleAreaBtn2_.Appearance = Appearance.Button;
			this.sensibleAreaBtn2_.AutoAlign = CheckButton.Alignment.None;
			this.sensibleAreaBtn2_.AutoCheck = false;
			this.sensibleAreaBtn2_.AutoSize = true;
			this.sensibleAreaBtn2_.BackgroundImage = Properties.Resources.sensible_area3;
			this.sensibleAreaBtn2_.BackgroundImageLayout = ImageLayout.Center;
			this.sensibleAreaBtn2_.Location = new Point(144, 144);
			this.sensibleAreaBtn2_.Name = "sensibleAreaBtn2_";
			this.sensibleAreaBtn2_.Size = new Size(32, 32);
			this.sensibleAreaBtn2_.TabIndex = 9;
			this.sensibleAreaBtn2_.Click += new EventHandler(this.OnSensibleAreaToolButton2Click);
			// 
			// autoLensBtn_
			// 
			this.autoLensBtn_.Appearance = Appearance.Button;
			this.autoLensBtn_.AutoAlign = CheckButton.Alignment.Center;
			this.autoLensBtn_.AutoCheck = false;
			this.autoLensBtn_.AutoSize = true;
			this.autoLensBtn_.Location = new Point(118, 19);
			this.autoLensBtn_.MinimumSize = new Size(0, 40);
			this.autoLensBtn_.Name = "autoLensBtn_";
			this.autoLensBtn_.Size = new Size(65, 40);
			this.autoLensBtn_.TabIndex = 12;
			this.autoLensBtn_.Text = "_start_";
			this.autoLensBtn_.TextAlign = ContentAlignment.MiddleCenter;
			this.autoLensBtn_.Click += new EventHandler(this.OnAutoLensCorrectionButtonClick);
			// 
			// carousel_
			// 
			this.carousel_.AllowDirectNavigation = false;
			this.carousel_.BackColor = Color.Transparent;
			this.carousel_.CurrentPage = 0u;
			this.carousel_.Dock = DockStyle.Fill;
			this.carousel_.Location = new Point(0, 0);
			this.carousel_.Name = "carousel_";
			this.carousel_.Size = new Size(290, 394);
			this.carousel_.TabIndex = 12;
			// 
			// boxText
			// 
			this.boxText.BackColor = SystemColors.Control;
			this.boxText.BorderStyle = BorderStyle.None;
			this.boxText.Location = new Point(14, 22);
			this.boxText.Multiline = true;
			this.boxText.Name = "boxText";
			this.boxText.ReadOnly = true;
			this.boxText.Size = new Size(138, 28);
			this.boxText.TabIndex = 19;
			this.boxText.Text = "_boxscale_";
			this.boxText.TextAlign = HorizontalAlignment.Right;
			// 
			// CalibrationControl
			// 
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripContainer1);
			this.Name = "CalibrationControl";
			this.Size = new Size(800, 400);
			this.expertSplitter_.Panel2.ResumeLayout(false);
			this.expertSplitter_.ResumeLayout(false);
			this.mainPanel_.ResumeLayout(false);
			this.basicSplitter_.Panel1.ResumeLayout(false);
			this.basicSplitter_.Panel1.PerformLayout();
			this.basicSplitter_.Panel2.ResumeLayout(false);
			this.basicSplitter_.ResumeLayout(false);
			this.calibrationPanel_.ResumeLayout(false);
			this.calibrationPanel_.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.lensCorrectionPanel_.ResumeLayout(false);
			this.lensCorrectionPanel_.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.verifyPanel_.ResumeLayout(false);
			this.verifyPanel_.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((ISupportInitialize)this.sizeBox_).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.ResumeLayout(false);
		}

		internal string tr(string text)
		{
			return Translator.Translate("MainWindow", text);
		}

		public CalibrationStageController Controller
		{
			get
			{
				return this.controller_;
			}
		}

		public void ScheduleExport(CalibrationControl.ExportType type)
		{
			this.exportMode_ = type;
		}

		public bool ShowProcessedImage
		{
			get
			{
				return this.onlyOverlay_;
			}
			set
			{
				this.onlyOverlay_ = value;
				this.controller_.EnableFullOverlay(this.onlyOverlay_);
			}
		}

		public bool ShowExpertParameters
		{
			get
			{
				return !this.expertSplitter_.Panel1Collapsed;
			}
			set
			{
				this.expertSplitter_.Panel1Collapsed = !value;
			}
		}

		private void InitializeTexts()
		{
			AutoAlignControl.SetAutoAlign(this.tglOrientationBtn_, AutoAlignControl.Alignment.Center);
			AutoAlignControl.SetAutoAlign(this.exportBtn_, AutoAlignControl.Alignment.Right);
			AutoAlignControl.SetAutoAlign(this.label10, AutoAlignControl.Alignment.Right);
			AutoAlignControl.SetAutoAlign(this.label2, AutoAlignControl.Alignment.Right);
			AutoAlignControl.SetAutoAlign(this.label3, AutoAlignControl.Alignment.Right);
			AutoAlignControl.SetAutoAlign(this.label7, AutoAlignControl.Alignment.Right);
			AutoAlignControl.SetAutoAlign(this.label8, AutoAlignControl.Alignment.Right);
			AutoAlignControl.SetAutoAlign(this.label5, AutoAlignControl.Alignment.Right);
			AutoAlignControl.SetAutoAlign(this.label1, AutoAlignControl.Alignment.Right);
			AutoAlignControl.SetAutoAlign(this.showRectifiedChk_, AutoAlignControl.Alignment.Center);
			AutoAlignControl.SetAutoAlign(this.resetCalibr_, AutoAlignControl.Alignment.Center);
			AutoAlignControl.SetAutoAlign(this.resetLens_, AutoAlignControl.Alignment.Center);
			this.Text = "Assisted Self Calibration";
			this.mvideo_.Message = this.tr("No image loaded.");
			this.tglOrientationBtn_.Text = this.tr("BEV correction");
			this.label10.Text = "";
			this.boxText.Text = this.tr("Cube scale factor");
			this.label2.Text = this.tr("Real size [m]");
			this.groupBox2.Text = this.tr("Manual refinement");
			this.groupBox1.Text = this.tr("Manual refinement");
			this.resetCalibr_.Text = this.tr("Reset");
			this.resetLens_.Text = this.tr("Reset");
			this.autoLensBtn_.Text = this.tr("Estimate Lens Distortion");
			this.calibBtn_.Text = this.tr("Estimate Camera Parameters");
			this.label3.Text = this.tr("Line sensitivity");
			this.label7.Text = this.tr("Tools");
			this.label8.Text = this.tr("Tools");
			this.equalLbl_.Text = "=";
			this.label5.Text = this.tr("Lens distortion");
			this.label1.Text = this.tr("Line sensitivity");
			this.exportBtn_.Text = this.tr("Accept");
			this.groupBox3.Text = this.tr("Results");
			this.groupBox4.Text = this.tr("Reference scale");
			this.showRectifiedChk_.Text = this.tr("Undistorted top view");
			this.mainToolTip_.SetToolTip(this.sensibleAreaBtn2_, this.tr("Edit sensitive area"));
			this.mainToolTip_.SetToolTip(this.sensibleAreaBtn_, this.tr("Edit sensitive area"));
			this.mainToolTip_.SetToolTip(this.editLineBtn2_, this.tr("Add/remove additional lines"));
			this.mainToolTip_.SetToolTip(this.eraserBtn2_, this.tr("Remove detected lines"));
			this.mainToolTip_.SetToolTip(this.lensSlider_, this.tr("Correct lens distortion manually"));
			this.mainToolTip_.SetToolTip(this.newImageBtn_, this.tr("Refresh camera image"));
			string unit = this.tr("unitOfMeasurement");
			if (!string.IsNullOrEmpty(unit) && unit == "imperial")
			{
				this.impertialUnits_ = true;
			}
			this.controller_.SetLengthUnitSuffix(this.tr("m"));
			this.lensCorrectionPage_.SetText(this.tr("Lens Distortion Correction"), this.tr("If lines in the image are heavily distorted, use the tools below. Otherwise skip this step.") + "\n" + this.tr("Hint: Use the mouse to zoom (wheel) and drag (middle button) the image."));
			this.calibrationPage_.SetText(this.tr("Camera Calibration"), this.tr("Estimate the camera parameters. Use the tools to optimize the result.") + "\n" + this.tr("Hint: Check that the cube runs parallel to objects in the scene."));
			this.verifyPage_.SetText(this.tr("Scale and Verification"), this.tr("Define the real-world size of the cube.") + "\n" + this.tr("Hint: To check the settings, draw a line on the ground plane with the right mouse button."));
			this.carousel_.RefreshLayout();
		}

		public void InitTranslation(string path, string lang)
		{
			Translator.SetFile(Path.Combine(path, "selfcalibration_"), lang);
			this.InitializeTexts();
		}

		public CalibrationControl()
		{
			this.InitializeComponent();
			this.controller_ = new CalibrationStageController();
			Control sideBar = this.controller_.CreateSideBar();
			this.expertSplitter_.Panel1.Controls.Add(sideBar);
			this.controller_.InitiateUI(this.parameterCtrl_);
			this.controller_.StateChanged += new CalibrationStageController.StateChangedHandler(this.OnControllerStateChanged);
			this.controller_.ScaleFactorChanged += new CalibrationStageController.ScaleFactorChangedHandler(this.OnControllerScaleFactorChanged);
			this.controller_.LineSensitivityChanged += new CalibrationStageController.LineSensitivityChangedHandler(this.OnLineSensitivitySliderChanged);
			this.controller_.LensDistortionChanged += new CalibrationStageController.LensDistortionChangedHandler(this.OnLensDistortionChanged);
			this.contrastSlider_.MouseDown += new MouseEventHandler(this.OnSensibilitySliderMouseDown);
			this.contrastSlider_.MouseMove += new MouseEventHandler(this.OnSensibilitySliderMouseMove);
			this.contrastSlider_.MouseUp += new MouseEventHandler(this.OnSensibilitySliderMouseUp);
			this.contrastSlider_.LockY = true;
			this.contrastSlider2_.MouseDown += new MouseEventHandler(this.OnSensibilitySliderMouseDown);
			this.contrastSlider2_.MouseMove += new MouseEventHandler(this.contrastSlider2__MouseMove);
			this.contrastSlider2_.MouseUp += new MouseEventHandler(this.OnSensibilitySliderMouseUp);
			this.contrastSlider2_.LockY = true;
			this.scaleSlider_.LockY = true;
			this.scaleSlider_.Maximum = 5d;
			this.scaleSlider_.Minimum = 0.0001;
			this.scaleSlider_.ValueX = 0.4;
			this.scaleSlider_.ValueChanged += new Slider2D.ValueChangedHandler(this.OnScaleValueChanged);
			this.lensSlider_.Maximum = PlumbLineCorrectionOptimizer.MaximumDistortion;
			this.lensSlider_.MouseDown += new MouseEventHandler(this.OnLensSliderMouseDown);
			this.lensSlider_.MouseUp += new MouseEventHandler(this.OnLensSliderMouseUp);
			this.eraserBtn2_.MouseUp += new MouseEventHandler(this.OnEraserToolButton2MouseUp);
			this.editLineBtn2_.MouseUp += new MouseEventHandler(this.OnEditLineToolButton2Click);
			this.sensibleAreaBtn2_.MouseUp += new MouseEventHandler(this.OnSensibleAreaToolButtonMouseUp);
			this.expertSplitter_.Panel1Collapsed = true;
			this.mvideo_.PaintOverlay += new Canvas.PaintOverlayHandler(this.OnPaintVideoOverlay);
			this.mvideo_.TransformedMouseEvent += new Canvas.TransformedMouseEventHandler(this.OnVideoMouseEvent);
			this.exportCbx_.Visible = false;
			this.renderTimer_ = new System.Windows.Forms.Timer();
			this.renderTimer_.Interval = 50;
			this.renderTimer_.Tick += new EventHandler(this.OnRenderTimerElapsed);
			this.renderTimer_.Start();
			this.updateThread_ = new Thread(new ThreadStart(this.Work));
			this.updateMutex_ = new Mutex();
			this.watch_ = new Stopwatch();
			this.updateThread_.Start();
		}

		public void Terminate()
		{
			this.AbortAll();
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void AbortAll()
		{
			this.stopThread_ = true;
		}

		public void SetCalibration(CalibrationData data)
		{
			if (data == null)
			{
				return;
			}
			EventHandler handler = (sender, args) =>
			{
				this.controller_.Stop();
				if (this.impertialUnits_ && data != null)
				{
					data.ReferenceObjectHeight /= 0.3048f;
					data.Elevation /= 0.30480000376701355;
				}
				if (data != null)
				{
					this.tglOrientationBtn_.Checked = data.TopViewEnabled;
				}
				else
				{
					this.tglOrientationBtn_.Checked = false;
				}
				if (data != null)
				{
					this.controller_.Calibration = data;
				}
			};
			if (this.InvokeRequired)
			{
				this.Invoke(handler);
				return;
			}
			handler(this, EventArgs.Empty);
		}

		public CalibrationData GetCalibration()
		{
			CalibrationData data = this.controller_.Calibration;
			if (this.impertialUnits_ && data != null)
			{
				data.ReferenceObjectHeight *= 0.3048f;
				data.Elevation *= 0.30480000376701355;
			}
			if (data != null)
			{
				data.TopViewEnabled = this.tglOrientationBtn_.Checked;
			}
			return data;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.lensCorrectionPage_ = new BasicCarouselPage(this.lensCorrectionPanel_);
			this.calibrationPage_ = new BasicCarouselPage(this.calibrationPanel_);
			this.verifyPage_ = new BasicCarouselPage(this.verifyPanel_);
			this.pages_ = new BasicCarouselPage[] { this.lensCorrectionPage_, this.calibrationPage_, this.verifyPage_ };
			foreach (BasicCarouselPage page in this.pages_)
			{
				this.basicSplitter_.Panel2.Controls.Remove(page.Control);
			}
			this.carousel_.PageChanged += new Carousel.OnPageChangedHandler(this.OnPageChanged);
			this.carousel_.InitCarousel(this);
		}

		private void OnPageChanged(uint page)
		{
			this.controller_.Stop();
		}

		public bool IsVideoRunning()
		{
			return this.update_;
		}

		public void EnableVideoPlayback(bool run)
		{
			this.update_ = run;
			if (this.stream_ != null)
			{
				if (!this.update_)
				{
					this.stream_.Pause();
					return;
				}
				this.stream_.Start();
			}
		}

		public void EnableScaler(bool enable)
		{
			if (!enable)
			{
				this.controller_.SetImageAspectRatio(0, 0);
				return;
			}
			this.controller_.SetAutomaticImageAspect(true);
		}

		public void Connect(Image img)
		{
			EventHandler handler = (sender, args) =>
			{
				this.OpenVideoSource(new StaticImageStream(img));
			};
			if (this.InvokeRequired)
			{
				this.BeginInvoke(handler);
				return;
			}
			handler(this, EventArgs.Empty);
		}

		public bool Connect(string url)
		{
			try
			{
				EventHandler handler = (sender, args) =>
				{
					if (url.StartsWith("http:") || url.StartsWith("https:"))
					{
						string user = null;
						string password = null;
						int hostStart = url.IndexOf('@') + 1;
						if (hostStart > 0)
						{
							int passwordStart = url.LastIndexOf(':', hostStart, hostStart) + 1;
							int userStart = url.LastIndexOf('/', hostStart, hostStart) + 1;
							if (passwordStart > userStart)
							{
								user = url.Substring(userStart, passwordStart - userStart - 1);
								password = url.Substring(passwordStart, hostStart - passwordStart - 1);
							}
							url = url.Substring(0, userStart) + url.Substring(hostStart, url.Length - hostStart);
						}
						this.OpenVideoSource(new HttpImageStream(new Uri(url), user, password));
						return;
					}
					this.OpenVideoSource(new FileImageStream(url));
				};
				if (this.InvokeRequired)
				{
					this.BeginInvoke(handler);
				}
				else
				{
					handler(this, EventArgs.Empty);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void ShowParameters(bool show)
		{
			this.expertSplitter_.Panel1Collapsed = !show;
		}

		public void OpenVideoSource(IImageStream source)
		{
			this.updateMutex_.WaitOne();
			this.lastImage_ = -1;
			this.carousel_.CurrentPage = 0u;
			this.showRectifiedChk_.Checked = false;
			this.tglOrientationBtn_.Checked = false;
			this.mvideo_.ResetTransformation();
			if (this.stream_ != null)
			{
				this.stream_.Stop();
			}
			this.stream_ = source;
			this.stream_.Start();
			this.stream_.Pause();
			this.controller_.SetDefaultValues(true);
			this.controller_.Stop();
			this.controller_.Reset(0f, 0f);
			this.updateMutex_.ReleaseMutex();
		}

		public void ResetView()
		{
			this.mvideo_.ResetTransformation();
		}

		private void OnRenderTimerElapsed(object sender, EventArgs e)
		{
			this.mvideo_.Invalidate();
		}

		private void OnPaintVideoOverlay(Graphics g, int width, int height)
		{
			this.controller_.UpdateOverlay(g, width, height, this.toolState_);
		}

		private void OnVideoMouseEvent(object sender, Canvas.TransformedMouseEventArgs e)
		{
			this.controller_.HandleMouseEvent(e, this.toolState_);
		}

		private void OnControllerStateChanged(CalibrationStageController.State state)
		{
			EventHandler handler = (sender, args) =>
			{
				bool enable = state == CalibrationStageController.State.Done || state == CalibrationStageController.State.FullLoop || state == CalibrationStageController.State.LineDetectionLoop || state == CalibrationStageController.State.DistortionCorrectionLoop;
				this.contrastSlider_.Enabled = enable;
				this.contrastSlider2_.Enabled = enable;
				if (this.toolState_ == FrameProcessor.ToolStates.Undefined && (state == CalibrationStageController.State.FullLoop || state == CalibrationStageController.State.LineDetectionLoop))
				{
					this.autoLensBtn_.Text = (this.calibBtn_.Text = this.tr("OK"));
					this.calibBtn_.Checked = true;
					this.autoLensBtn_.Checked = true;
				}
				else if (enable)
				{
					this.autoLensBtn_.Text = this.tr("Estimate Lens Distortion");
					this.calibBtn_.Text = this.tr("Estimate Camera Parameters");
					if (state == CalibrationStageController.State.Done)
					{
						this.toolState_ = FrameProcessor.ToolStates.VerifyTool;
					}
					this.calibBtn_.Checked = false;
					this.autoLensBtn_.Checked = false;
				}
				else
				{
					this.toolState_ = FrameProcessor.ToolStates.Undefined;
					this.autoLensBtn_.Text = (this.calibBtn_.Text = this.tr("Stop"));
					this.calibBtn_.Checked = true;
					this.autoLensBtn_.Checked = true;
				}
				this.eraserBtn2_.Checked = ((state == CalibrationStageController.State.FullLoop || state == CalibrationStageController.State.LineDetectionLoop) && this.toolState_ == FrameProcessor.ToolStates.EditImageMask);
				this.sensibleAreaBtn2_.Checked = ((state == CalibrationStageController.State.FullLoop || state == CalibrationStageController.State.LineDetectionLoop) && this.toolState_ == FrameProcessor.ToolStates.EditSensibleArea);
				this.sensibleAreaBtn_.Checked = ((state == CalibrationStageController.State.FullLoop || state == CalibrationStageController.State.LineDetectionLoop) && this.toolState_ == FrameProcessor.ToolStates.EditSensibleArea);
				this.editLineBtn2_.Checked = ((state == CalibrationStageController.State.FullLoop || state == CalibrationStageController.State.LineDetectionLoop) && this.toolState_ == FrameProcessor.ToolStates.EditLineTool);
				this.editLineBtn2_.Enabled = enable;
				this.eraserBtn2_.Enabled = enable;
				this.sensibleAreaBtn_.Enabled = (this.sensibleAreaBtn2_.Enabled = enable);
				this.lensSlider_.Enabled = enable;
			};
			if (this.IsHandleCreated)
			{
				this.BeginInvoke(handler);
			}
		}

		private void Work()
		{
			while (this.stopThread_ || this.updateThread_.ThreadState == System.Threading.ThreadState.Running)
			{
				this.updateMutex_.WaitOne();
				if (this.stopThread_)
				{
					this.updateMutex_.ReleaseMutex();
					break;
				}
				this.watch_.Start();
				if (this.stream_ != null)
				{
					Bitmap frame;
					int imageIndex = this.stream_.GetLatestImage(out frame);
					if (frame != null)
					{
						this.ProcessImage(ref frame);
						if (this.lastImage_ < 0 && this.FirstFrameReceived != null)
						{
							Point aspect = this.controller_.DisplayImageAspectRatio;
							CalibrationData.ImageDimensions dimensions = default(CalibrationData.ImageDimensions);
							dimensions.aspectX = aspect.X;
							dimensions.aspectY = aspect.Y;
							dimensions.imageHeight = this.controller_.UnscaledImageHeight;
							dimensions.imageWidth = this.controller_.UnscaledImageWidth;
							this.FirstFrameReceived(this, dimensions);
							if (this.stopThread_)
							{
								this.updateMutex_.ReleaseMutex();
								break;
							}
						}
					}
					else
					{
						string status = "";
						if (!this.stream_.GetStatus(ref status))
						{
							this.mvideo_.SetImage((Image)null);
							this.mvideo_.Message = status;
						}
					}
					this.lastImage_ = imageIndex;
					if (frame != null)
					{
						frame.Dispose();
					}
				}
				this.time_ = (int)this.watch_.ElapsedMilliseconds;
				this.watch_.Reset();
				this.updateMutex_.ReleaseMutex();
				if (this.stopThread_)
				{
					break;
				}
				if (this.time_ < 500 && !this.controller_.IsBusy)
				{
					Thread.Sleep(500 - this.time_);
				}
			}
			if (this.stream_ != null)
			{
				this.stream_.Stop();
			}
			this.renderTimer_.Stop();
			if (this.controller_ != null)
			{
				this.controller_.Stop();
				this.controller_ = null;
			}
		}

		private void ProcessImage(ref Bitmap frame)
		{
			Bitmap canvasImage = this.mvideo_.LockImage();
			Graphics graphics = Graphics.FromImage(canvasImage);
			this.mvideo_.ApplyGraphicsTransform(graphics);
			this.controller_.ProcessImage(ref frame, graphics);
			if (!this.onlyOverlay_)
			{
				graphics.Flush();
				Bitmap overlayCopy = ImageUtilities.DeepCopy(canvasImage);
				graphics.DrawImage(frame, 0, 0);
				graphics.ResetTransform();
				graphics.DrawImage(overlayCopy, 0, 0);
				overlayCopy.Dispose();
			}
			if (this.exportMode_ != CalibrationControl.ExportType.None)
			{
				graphics.SmoothingMode = SmoothingMode.HighQuality;
				this.controller_.UpdateOverlay(graphics, this.mvideo_.Width, this.mvideo_.Height, FrameProcessor.ToolStates.Undefined);
				graphics.Flush();
				this.CreateScreenshot(canvasImage);
			}
			graphics.Dispose();
			this.mvideo_.UnlockImage(canvasImage, this.controller_.ImageWidth, this.controller_.ImageHeight);
		}

		private void CreateScreenshot(Bitmap overlay)
		{
			if (this.exportMode_ == CalibrationControl.ExportType.Screenshot)
			{
				this.ExportGraphics(overlay);
			}
			else if (this.exportMode_ == CalibrationControl.ExportType.ServiceInfo && this.stream_ != null)
			{
				Bitmap image;
				this.stream_.GetLatestImage(out image);
				this.ExportServiceInfo(image, overlay);
				image.Dispose();
			}
			this.exportMode_ = CalibrationControl.ExportType.None;
		}

		private void ExportGraphics(Bitmap overlay)
		{
			try
			{
				string path = Path.GetDirectoryName(Application.ExecutablePath) + "\\screenshots\\";
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				path = path + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".bmp";
				overlay.Save(path);
				if (this.explorer_ == null || this.explorer_.HasExited)
				{
					this.explorer_ = Process.Start("Explorer", "/select,\"" + path + "\"");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Could not save image. Exception: \n\n" + ex, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void OnLineSensitivitySliderChanged(float value)
		{
			EventHandler handler = (sender, args) =>
			{
				this.mutex_ = true;
				this.contrastSlider_.ValueX = (double)(1f - value);
				this.contrastSlider2_.ValueX = (double)(1f - value);
				this.mutex_ = false;
			};
			if (this.IsHandleCreated)
			{
				this.BeginInvoke(handler);
			}
		}

		private void OnLensDistortionChanged(double k1, double k2)
		{
			this.lensSlider_.ValueX = k1;
			this.lensSlider_.ValueY = k2;
		}

		private void OnControllerScaleFactorChanged(float height, float scale)
		{
			EventHandler handler = (sender, args) =>
			{
				this.mutex_ = true;
				this.scaleSlider_.ValueX = (double)height;
				this.sizeBox_.Value = (decimal)scale;
				this.mutex_ = false;
			};
			if (this.IsHandleCreated)
			{
				this.BeginInvoke(handler);
			}
		}

		private void OnLensSliderValueChanged(object sender, double k1, double k2)
		{
			if (!this.mutex_ && sender == this.lensSlider_)
			{
				this.controller_.SetLensDistortion((float)k1, (float)k2);
			}
		}

		private void OnKeepBoxScalingRationClick(object sender, EventArgs e)
		{
			if (this.boxScaling_ == 0f)
			{
				if (this.sizeBox_.Value > 0m && this.scaleSlider_.ValueX > 0d)
				{
					this.boxScaling_ = (float)this.sizeBox_.Value / (float)this.scaleSlider_.ValueX;
				}
			}
			else
			{
				this.boxScaling_ = 0f;
			}
			if (this.boxScaling_ == 0f)
			{
				this.equalLbl_.ForeColor = SystemColors.ControlText;
				this.equalLbl_.Text = "=";
				return;
			}
			this.equalLbl_.ForeColor = Color.Green;
			this.equalLbl_.Text = "[=]";
		}

		private void OnScaleValueChanged(object sender, double x, double y)
		{
			if (!this.mutex_)
			{
				if (this.boxScaling_ > 0f)
				{
					this.mutex_ = true;
					decimal size = (decimal)(this.boxScaling_ * (float)x);
					if (size >= this.sizeBox_.Minimum && size <= this.sizeBox_.Maximum)
					{
						this.sizeBox_.Value = size;
					}
					this.mutex_ = false;
				}
				this.ChangeScale();
			}
		}

		private void OnBoxSizeValueChanged(object sender, EventArgs e)
		{
			if (!this.mutex_)
			{
				if (this.boxScaling_ > 0f)
				{
					this.mutex_ = true;
					this.scaleSlider_.ValueX = (double)((float)this.sizeBox_.Value / this.boxScaling_);
					this.mutex_ = false;
				}
				this.ChangeScale();
			}
		}

		private void ChangeScale()
		{
			this.controller_.SetScale((float)this.scaleSlider_.ValueX, (float)this.sizeBox_.Value);
		}

		private void OnCalibrationButtonClick(object sender, EventArgs e)
		{
			if (!this.calibBtn_.Checked)
			{
				this.controller_.RunSelfCalibration((float)this.lensSlider_.ValueX, (float)this.lensSlider_.ValueY);
				return;
			}
			this.controller_.Stop();
		}

		private void OnLensSliderMouseUp(object sender, MouseEventArgs e)
		{
			if (this.controller_.CurrentState == CalibrationStageController.State.Done)
			{
				this.controller_.LensDistortion.AutoScaleType = this.lastAutoScaleMode_;
				this.controller_.LensDistortion.ShowScaleBounds = false;
			}
		}

		private void OnLensSliderMouseDown(object sender, MouseEventArgs e)
		{
			if (this.controller_.CurrentState == CalibrationStageController.State.Done)
			{
				this.lastAutoScaleMode_ = this.controller_.LensDistortion.AutoScaleType;
				this.controller_.LensDistortion.AutoScaleType = Ixdalin.SelfCalibration.ImageProcessing.AutoScaleMode.Full;
				this.controller_.LensDistortion.ShowScaleBounds = true;
			}
		}

		private void OnSensibilitySliderMouseUp(object sender, MouseEventArgs e)
		{
			if (this.toolState_ == FrameProcessor.ToolStates.Undefined || this.toolState_ == FrameProcessor.ToolStates.VerifyTool)
			{
				this.controller_.Stop();
				return;
			}
			this.controller_.RunCalibrationLoop(this.toolState_ != FrameProcessor.ToolStates.EditLineTool);
		}

		private void OnSensibilitySliderMouseDown(object sender, MouseEventArgs e)
		{
			this.controller_.RunCalibrationLoop(true);
		}

		private void OnSensibilitySliderMouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.contrastSlider2_.ValueX = this.contrastSlider_.ValueX;
				this.controller_.SetLineSensitivity(1f - (float)this.contrastSlider_.ValueX);
			}
		}

		private void contrastSlider2__MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.contrastSlider_.ValueX = this.contrastSlider2_.ValueX;
				this.controller_.SetLineSensitivity(1f - (float)this.contrastSlider2_.ValueX);
			}
		}

		public void RegisterDataExportHandler(IDataExport export)
		{
			EventHandler handler = (sender, args) =>
			{
				export.InitializeUserInterface(this);
				this.exportCbx_.Items.Add(new CalibrationControl.ExportItem
				{
					export = export
				});
				this.exportCbx_.SelectedIndex = 0;
				this.exportCbx_.Visible = true;
			};
			if (this.IsHandleCreated)
			{
				this.Invoke(handler);
				return;
			}
			handler(this, EventArgs.Empty);
		}

		private void OnExportButtonClick(object sender, EventArgs e)
		{
			if (this.exportCbx_.Items.Count > 0)
			{
				this.UpdateExporter();
				return;
			}
			if (this.ExportClicked != null)
			{
				this.ExportClicked(sender, e);
			}
		}

		private void UpdateExporter()
		{
			CalibrationControl.ExportItem item = this.exportCbx_.SelectedItem as CalibrationControl.ExportItem;
			if (item != null)
			{
				CalibrationData data = this.controller_.Calibration;
				if (data != null)
				{
					item.export.SetCalibrationData(data);
				}
			}
		}

		private void OnEditLineToolButtonClick(object sender, EventArgs e)
		{
			if (!this.editLineBtn2_.Checked)
			{
				this.toolState_ = FrameProcessor.ToolStates.EditLineTool;
				this.controller_.RunCalibrationLoop(false);
			}
		}

		private void OnEditLineToolButton2Click(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				this.controller_.ResetUserLines();
			}
		}

		private void OnEraserToolButton2MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				this.controller_.ResetImageMask();
			}
		}

		private void OnSensibleAreaToolButtonMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				this.controller_.ResetSensibleArea();
			}
		}

		private void RunEditSensibleArea(bool run)
		{
			if (run)
			{
				this.toolState_ = FrameProcessor.ToolStates.EditSensibleArea;
				this.controller_.RunCalibrationLoop(true);
			}
		}

		private void OnSensibleAreaToolButton2Click(object sender, EventArgs e)
		{
			if (!this.sensibleAreaBtn2_.Checked)
			{
				this.toolState_ = FrameProcessor.ToolStates.EditSensibleArea;
				this.controller_.RunCalibrationLoop(true);
			}
		}

		private void OnSensibleAreaToolButtonClick(object sender, EventArgs e)
		{
			if (!this.sensibleAreaBtn_.Checked)
			{
				this.toolState_ = FrameProcessor.ToolStates.EditSensibleArea;
				this.controller_.RunCalibrationLoop(true);
			}
		}

		private void OnEraserToolButton2Click(object sender, EventArgs e)
		{
			if (!this.eraserBtn2_.Checked)
			{
				this.toolState_ = FrameProcessor.ToolStates.EditImageMask;
				this.controller_.RunCalibrationLoop(true);
			}
		}

		private void OnAutoLensCorrectionButtonClick(object sender, EventArgs e)
		{
			if (!this.autoLensBtn_.Checked)
			{
				this.controller_.RunDistortionCorrection((float)this.lensSlider_.ValueX, (float)this.lensSlider_.ValueY);
				return;
			}
			this.controller_.Stop();
		}

		private void OnResetLensCorrectionClick(object sender, EventArgs e)
		{
			this.controller_.Stop();
			this.controller_.ResetSensibleArea();
			this.controller_.SetDefaultValues(false);
		}

		private void OnResetCalibrationClick(object sender, EventArgs e)
		{
			this.controller_.Stop();
			this.controller_.ResetLineSensitivity();
			this.controller_.Reset((float)this.lensSlider_.ValueX, (float)this.lensSlider_.ValueY);
		}

		private void ExportServiceInfo(Bitmap image, Bitmap overlay)
		{
			bool ok = this.controller_.DumpCalibration(image, overlay);
			EventHandler handler = (sender, args) =>
			{
				if (ok)
				{
					MessageBox.Show(this, "Dump file created successfully.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				MessageBox.Show(this, "Could not create dump file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			};
			this.Invoke(handler);
		}

		public int NumberOfPages
		{
			get
			{
				return this.pages_.Length;
			}
		}

		public ICarouselPage GetControl(int idx)
		{
			return this.pages_[idx];
		}

		private void OnRefreshCameraImage(object sender, EventArgs e)
		{
			if (this.stream_ != null)
			{
				this.stream_.Step();
			}
		}

		private void OnShowRectifiedImageClick(object sender, EventArgs e)
		{
			this.controller_.ShowRectifiedImage(this.showRectifiedChk_.Checked);
		}

		private void OnToggleViewOrientation(object sender, EventArgs e)
		{
			this.controller_.SetTopView(this.tglOrientationBtn_.Checked);
		}

		private class ExportItem
		{
			public IDataExport export;

			public override string ToString()
			{
				return "Export: " + this.export.Name;
			}
		}

		public enum ExportType
		{
			None,
			Screenshot,
			ServiceInfo
		}

		public delegate void FirstFrameReceivedHandler(object sender, CalibrationData.ImageDimensions dim);
	}
}
