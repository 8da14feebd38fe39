// Example host: plays MS Project's part for RenviLio, no more. A project file has one task a line:
// Name|Summary|ConstraintType|Duration|TotalSlack|Predecessors|Successors (times in minutes)
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Interop.MSProject;
using RenviLio;

public static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // With no path argument, the add-in gets a host whose ActiveProject is null.
        Application.Run(Host(new AddinModule(), args.Length > 0 ? Open(args[0]) : null));
    }

    static Project Open(string path)
    {
        Project project = new Project { Name = Path.GetFileName(path) };
        // A line with fewer than seven fields, or a bad number or boolean, throws.
        foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('|')))
        {
            project.Tasks.Add(new Task { Summary = bool.Parse(f[1]), ConstraintType = int.Parse(f[2]), Duration = int.Parse(f[3]), TotalSlack = int.Parse(f[4]), Predecessors = f[5], Successors = f[6] });
        }
        return project;
    }

    public static Form Host(AddinModule addin, Project project)
    {
        // The add-in receives a host application whose ActiveProject is this project, set before
        // any button exists.
        addin.HostApplication = new ApplicationClass { ActiveProject = project };
        Form form = new Form { Text = "MS Project" };
        FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Left, FlowDirection = FlowDirection.TopDown, AutoSize = true };
        ToolTip tips = new ToolTip();
        // Each button of each command bar in the add-in's container becomes a WinForms button
        // copying caption, image, tooltip and enabled state.
        foreach (ADXCommandBarButton control in addin.GetContainer().Components.OfType<ADXCommandBar>().SelectMany(c => c.Controls))
        {
            Button button = new Button { Text = control.Caption, Image = control.ImageList.Images[control.Image], TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true, Enabled = control.Enabled };
            tips.SetToolTip(button, control.TooltipText);
            button.Click += (s, e) => control.OnClick();
            // This keeps the WinForms button in step when the add-in enables or disables its own
            // button later.
            control.EnabledChanged += (s, e) => button.Enabled = control.Enabled;
            bar.Controls.Add(button);
        }
        form.Controls.Add(bar);
        return form;
    }
}
