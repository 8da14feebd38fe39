/*
 * Adds a left-docked command bar with Score, Return and Help buttons to Microsoft Project. Score
 * checks that a project is open, then creates or reuses a single scorecard form bound to the host
 * application and runs its scoring. Return switches back to that form and is enabled only while
 * the form exists; closing the form clears the shared reference and disables Return. Help opens
 * default.htm from a help folder beside the add-in assembly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using spslib.gui.scorecard;


namespace RenviLio
{
// Add-in Express add-in module
[ProgId("RenviLio.AddinModule")]
[Guid("6A37D99C-FF63-442C-AED2-C276BB67C6D7")]
public class AddinModule : ADXAddinModule
{
    // Purpose: define a special command bar that will hold the add-in buttons and menus
    //          collection members define the buttons, menus, separators, and additional combos
    private AddinExpress.MSO.ADXCommandBar adxCommandBar1;
    /// <summary>
    /// Starts disabled and is enabled only while scoreForm holds a form.
    /// </summary>
    private ADXCommandBarButton adxcbSwitch;
    // Purpose: define a set of images for the buttons and menu items on the add-in command bars
    private ImageList imageList1;
    private ADXCommandBarButton Help;
    /// <summary>
    /// Used only to hold the help file path built in InitializeComponent.
    /// </summary>
    private HelpProvider helpProvider1;
    private ADXCommandBarButton adxcbScore;
    // the required designer variable
    private System.ComponentModel.IContainer components;

    public AddinModule()
    {
        // Required for Windows.Forms Class Composition Designer support
        InitializeComponent();
    }

    #region Add-in Express automatic code

    // Required by Add-in Express - do not modify
    // the methods within this region

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        this.adxCommandBar1 = new AddinExpress.MSO.ADXCommandBar(this.components);
        this.adxcbScore = new AddinExpress.MSO.ADXCommandBarButton(this.components);
        this.adxcbSwitch = new AddinExpress.MSO.ADXCommandBarButton(this.components);
        this.Help = new AddinExpress.MSO.ADXCommandBarButton(this.components);
        this.helpProvider1 = new System.Windows.Forms.HelpProvider();
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList1.Images.SetKeyName(0, "score.bmp");
        this.imageList1.Images.SetKeyName(1, "switch.bmp");
        this.imageList1.Images.SetKeyName(2, "help.bmp");
        // 
        // adxCommandBar1
        // 
        this.adxCommandBar1.CommandBarName = "RenviLio";
        this.adxCommandBar1.CommandBarTag = "4b5fd6ce-fb95-4e79-9fd1-fa77311234fc";
        this.adxCommandBar1.Controls.Add(this.adxcbScore);
        this.adxCommandBar1.Controls.Add(this.adxcbSwitch);
        this.adxCommandBar1.Controls.Add(this.Help);
        this.adxCommandBar1.Description = "RenviLio Commands";
        this.adxCommandBar1.Position = AddinExpress.MSO.ADXMsoBarPosition.msoBarLeft;
        this.adxCommandBar1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaProject;
        this.adxCommandBar1.UpdateCounter = 20;
        // 
        // adxcbScore
        // 
        this.adxcbScore.Caption = "Score";
        this.adxcbScore.ControlTag = "aa4618df-ec64-416f-9daf-cd4715fd17da";
        this.adxcbScore.Image = 0;
        this.adxcbScore.ImageList = this.imageList1;
        this.adxcbScore.ImageTransparentColor = System.Drawing.Color.Black;
        this.adxcbScore.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
        this.adxcbScore.TooltipText = "Score the current project file";
        this.adxcbScore.UpdateCounter = 16;
        this.adxcbScore.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxcbScore_Click);
        // 
        // adxcbSwitch
        // 
        this.adxcbSwitch.Caption = "Return";
        this.adxcbSwitch.ControlTag = "5a9524cd-94a0-4022-9d7c-a5f63144c2ef";
        this.adxcbSwitch.Enabled = false;
        this.adxcbSwitch.Image = 1;
        this.adxcbSwitch.ImageList = this.imageList1;
        this.adxcbSwitch.ImageTransparentColor = System.Drawing.Color.Black;
        this.adxcbSwitch.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
        this.adxcbSwitch.TooltipText = "Return to the project score";
        this.adxcbSwitch.UpdateCounter = 12;
        this.adxcbSwitch.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxcbSwitch_Click);
        // 
        // Help
        //
        this.Help.Caption = "Help";
        this.Help.ControlTag = "396015fe-94fc-412b-94a0-674ae5999be2";
        this.Help.Image = 2;
        this.Help.ImageList = this.imageList1;
        this.Help.ImageTransparentColor = System.Drawing.Color.Black;
        this.Help.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
        this.Help.TooltipText = "How to use RenviLio";
        this.Help.UpdateCounter = 9;
        this.Help.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.Help_Click);
        // 
        // helpProvider1
        // 
        this.helpProvider1.HelpNamespace = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(AddinModule).Assembly.Location), "help\\default.htm");
        // 
        // AddinModule
        // 
        this.AddinName = "RenviLio";
        this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaProject;

    }

    #endregion

    #region Add-in Express automatic code - REQUIRED! DO NOT remove or modify
    #region AddinExpress Add-in Type
    // MS Project
    public Interop.MSProject._MSProject MSProjectApp
    {
        get
        {
            // The as-cast yields null when the host is not Project.
            return this.HostApplication as Interop.MSProject._MSProject;
        }
    }
    #endregion

    public override System.ComponentModel.IContainer GetContainer()
    {
        // Creates the container on first request so components always have one.
        if (components == null)
            components = new System.ComponentModel.Container();
        return components;
    }

    [ComRegisterFunction()]
    public static void AddinRegister(System.Type t)
    {
        ADXRegister(t);
    }

    [ComUnregisterFunction()]
    public static void AddinUnregister(System.Type t)
    {
        ADXUnregister(t);
    }

    public override void UninstallControls()
    {
        base.UninstallControls();
    }
    #endregion

    /// <summary>
    /// The one scorecard form shared by the button handlers; null means none is open.
    /// </summary>
    private ScorecardForm scoreForm;

    /// <summary>
    /// Resetting both together keeps Return disabled whenever there is no form to switch to.
    /// </summary>
    private void scorecardFormClosed(object sender, FormClosedEventArgs e)
    { 
      scoreForm = null;
      adxcbSwitch.Enabled = false;
    }


    private bool IsProjectOpen() {
      if (MSProjectApp.ActiveProject == null)
      {
        MessageBox.Show("Please, open the project you wish to score", adxCommandBar1.CommandBarName);
        return false;
      }
      return true;
    }

    private void adxcbScore_Click(object sender)
    {
      if (!IsProjectOpen())
      {
        return;
      }

      // Only the first click builds the form; later clicks rescore the same one.
      if (scoreForm == null)
      {
        scoreForm = new ScorecardForm(MSProjectApp);
        scoreForm.FormClosed += new FormClosedEventHandler(scorecardFormClosed);
        adxcbSwitch.Enabled = true;
      }
      
      scoreForm.score();
    }
    
    private void Help_Click(object sender) {
      System.Windows.Forms.Help.ShowHelp(null, helpProvider1.HelpNamespace);
    }

    private void adxcbSwitch_Click(object sender)
    {
      if (!IsProjectOpen())
      {
        return;
      }

      // scoreForm is set here because Return is enabled only between creation and closing.
      scoreForm.switchToScoreCard();
    }
}
}
