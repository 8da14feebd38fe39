// Stand-in for Add-in Express (AddinExpress.MSO), which no registry serves: only the members RenviLio calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
public enum ADXMsoBarPosition { msoBarLeft }
public enum ADXOfficeHostApp { ohaProject }
public enum ADXMsoButtonStyle { msoButtonIconAndCaption }
public delegate void ADXClick_EventHandler(object sender);

public class ADXAddinModule : Component
{
    public object HostApplication;
    public string AddinName;
    public ADXOfficeHostApp SupportedApps;

    public virtual IContainer GetContainer() { return null; }
    public virtual void UninstallControls() { }

    static string Key(Type t) { return @"Software\Microsoft\Office\MS Project\Addins\" + Marshal.GenerateProgIdForType(t); }

    protected static void ADXRegister(Type t)
    {
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Key(t)))
        {
            k.SetValue("FriendlyName", ((ADXAddinModule)Activator.CreateInstance(t)).AddinName);
            k.SetValue("LoadBehavior", 3);
        }
    }

    protected static void ADXUnregister(Type t) { Registry.CurrentUser.DeleteSubKeyTree(Key(t), false); }
}

public class ADXCommandBar : Component
{
    public string CommandBarName, CommandBarTag, Description;
    public List<ADXCommandBarButton> Controls = new List<ADXCommandBarButton>();
    public ADXMsoBarPosition Position;
    public ADXOfficeHostApp SupportedApps;
    public int UpdateCounter;

    public ADXCommandBar(IContainer c) { c.Add(this); }
}

public class ADXCommandBarButton : Component
{
    public string Caption, ControlTag, TooltipText;
    public int Image, UpdateCounter;
    public ImageList ImageList;
    public Color ImageTransparentColor;
    public ADXMsoButtonStyle Style;
    public event ADXClick_EventHandler Click;
    public event EventHandler EnabledChanged;
    private bool enabled = true;

    public ADXCommandBarButton(IContainer c) { c.Add(this); }

    public bool Enabled { get { return enabled; } set { enabled = value; if (EnabledChanged != null) EnabledChanged(this, EventArgs.Empty); } }

    public void OnClick() { if (Click != null) Click(this); }
}
}
