/*
 * xUnit tests that run the add-in inside the form from Program.Host and drive it by clicking
 * buttons. T builds tasks, and Host wraps them in a shown host form. Click presses a button by
 * caption. Score presses Score and compares the single open ScorecardForm with one string: the
 * label, then each table cell after a '|'. Each test closes its scorecard, since Single would
 * throw while an earlier one stays open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using Interop.MSProject;
using Microsoft.Win32;
using RenviLio;
using spslib.gui.scorecard;
using Xunit;

public class Tests
{
    static Task T(string links = "1", int constraint = 0, int days = 1, int slack = 0, bool summary = false)
    {
        // Duration is days times 480 minutes, and one links string fills both Predecessors and
        // Successors, so "" fails Missing logic.
        return new Task { Summary = summary, ConstraintType = constraint, Duration = days * 480, TotalSlack = slack, Predecessors = links, Successors = links };
    }

    static Form Host(params Task[] tasks)
    {
        Project project = new Project { Name = "Plan" };
        project.Tasks.AddRange(tasks);
        Form host = Program.Host(new AddinModule(), project);
        host.Show();
        return host;
    }

    static Button Click(Form host, string caption)
    {
        // Controls[0] is the button bar; Single throws on a missing or repeated caption.
        Button button = host.Controls[0].Controls.OfType<Button>().Single(b => b.Text == caption);
        button.PerformClick();
        return button;
    }

    static ScorecardForm Score(Form host, string text)
    {
        Click(host, "Score");
        ScorecardForm form = Application.OpenForms.OfType<ScorecardForm>().Single();
        Assert.True(form.Visible);
        Assert.Equal(text, form.Controls[1].Text + string.Concat(((ListView)form.Controls[0]).Items.Cast<ListViewItem>().SelectMany(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>()).Select(s => "|" + s.Text)));
        return form;
    }

    [Fact]
    public void CommandBar()
    {
        ADXCommandBar bar = new AddinModule().GetContainer().Components.OfType<ADXCommandBar>().Single();
        Assert.Equal("RenviLio", bar.CommandBarName);
        Assert.Equal("Score True Return False Help True", string.Join(" ", bar.Controls.Select(c => c.Caption + " " + c.Enabled)));
        Assert.All(bar.Controls, c => Assert.NotNull(c.ImageList.Images[c.Image]));
    }

    [Fact]
    public void Register()
    {
        // Uses the real current-user registry.
        string key = @"Software\Microsoft\Office\MS Project\Addins\RenviLio.AddinModule";
        AddinModule.AddinRegister(typeof(AddinModule));
        RegistryKey k = Registry.CurrentUser.OpenSubKey(key);
        Assert.Equal("RenviLio", k.GetValue("FriendlyName"));
        Assert.Equal(3, k.GetValue("LoadBehavior"));
        AddinModule.AddinUnregister(typeof(AddinModule));
        Assert.Null(Registry.CurrentUser.OpenSubKey(key));
    }

    [Fact]
    public void ScoreReturnAndClose()
    {
        Form host = Host(T(""), T(days: 45));
        // Each of the two tasks fails one check, and 1 of 2 exceeds 5%, so two checks pass for
        // 50%.
        ScorecardForm form = Score(host, "Score: 50%|Missing logic|1 of 2|5%|Fail|Hard constraints|0 of 2|5%|Pass|High duration|1 of 2|5%|Fail|Negative slack|0 of 2|0%|Pass");
        form.Hide();
        Button back = Click(host, "Return");
        // Return must re-show a hidden scorecard and stay enabled until the scorecard closes.
        Assert.True(back.Enabled && form.Visible);
        form.Close();
        Assert.False(back.Enabled);
        host.Close();
    }

    [Fact]
    public void RuleEdges()
    {
        // The summary task fails every rule but is skipped, leaving 20 counted. Two missing-logic
        // tasks give 200 > 100 and fail. One type-7 constraint and one 45-day task each give 100
        // <= 100 and pass at the limit.
        Form host = Host(Enumerable.Repeat(T(), 14).Concat(new[] { T(""), T(""), T(constraint: 7), T(constraint: 4), T(days: 44), T(days: 45), T("", 2, 90, -1, true) }).ToArray());
        Score(host, "Score: 75%|Missing logic|2 of 20|5%|Fail|Hard constraints|1 of 20|5%|Pass|High duration|1 of 20|5%|Pass|Negative slack|0 of 20|0%|Pass").Close();
        host.Close();
    }

    [Fact]
    public void Help()
    {
        string copy = Path.GetTempFileName(), viewer = copy + ".sh";
        File.WriteAllText(viewer, "#!/bin/sh\ncp \"$1\" " + copy);
        Process.Start("chmod", "+x " + viewer).WaitForExit();
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
        Form host = Host();
        Click(host, "Help");
        // This waits up to five seconds for the viewer script to copy the help file over the empty
        // temp file.
        for (int i = 0; i < 50 && new FileInfo(copy).Length == 0; i++) Thread.Sleep(100);
        Assert.Contains("RenviLio", File.ReadAllText(copy));
        host.Close();
    }
}
