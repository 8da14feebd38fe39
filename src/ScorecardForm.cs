/*
 * Scores the host's active project against four schedule checks and shows the result in its own
 * window. The constructor builds the table and label once. Each call to score() reads every task,
 * counts failures per check, refills the table and brings the window forward through
 * switchToScoreCard(). checkNames, limits and the failing counters are parallel arrays indexed 0
 * to 3.
 */
using System;
using System.Windows.Forms;
using Interop.MSProject;


namespace spslib.gui.scorecard
{
public class ScorecardForm : Form
{
    private static readonly string[] checkNames = { "Missing logic", "Hard constraints", "High duration", "Negative slack" };
    /// <summary>
    /// Limits are percentages of the counted tasks.
    /// </summary>
    private static readonly int[] limits = { 5, 5, 5, 0 };
    private _MSProject app;
    private Label scoreLabel = new Label { Dock = DockStyle.Top };
    private ListView checks = new ListView { Dock = DockStyle.Fill, View = View.Details };

    public ScorecardForm(_MSProject app)
    {
      this.app = app;
      foreach (string column in new[] { "Check", "Failing", "Limit", "Result" })
      {
        checks.Columns.Add(column, column == "Check" ? 110 : 55);
      }
      // The list is added before the label, so the Top label is laid out first and the Fill list
      // takes the remaining space; the tests read Controls[0] and Controls[1] in this order.
      Controls.Add(checks);
      Controls.Add(scoreLabel);
    }

    public void score()
    {
      Project project = app.ActiveProject;
      int counted = 0, passed = 0;
      int[] failing = new int[4];
      foreach (Task t in project.Tasks)
      {
        // Summary tasks are neither counted nor checked.
        if (Convert.ToBoolean(t.Summary))
        {
          continue;
        }
        counted++;
        int constraint = Convert.ToInt32(t.ConstraintType);
        if (String.IsNullOrEmpty(t.Predecessors) || String.IsNullOrEmpty(t.Successors)) failing[0]++;
        if (constraint == 2 || constraint == 3 || constraint == 5 || constraint == 7) failing[1]++;
        // With 480-minute days, a 44-day task passes and a 45-day task fails.
        if (Convert.ToDouble(t.Duration) > 44 * 480) failing[2]++;
        if (Convert.ToDouble(t.TotalSlack) < 0) failing[3]++;
      }

      // Clearing first means a repeat call replaces the rows instead of appending to them.
      checks.Items.Clear();
      for (int i = 0; i < 4; i++)
      {
        // Cross-multiplying avoids a division, so zero counted tasks passes every check; 1 of 20
        // at 5% gives 100 <= 100 (pass), and 2 of 20 gives 200 > 100 (fail).
        bool pass = failing[i] * 100 <= limits[i] * counted;
        if (pass) passed++;
        checks.Items.Add(new ListViewItem(new[] { checkNames[i], failing[i] + " of " + counted, limits[i] + "%", pass ? "Pass" : "Fail" }));
      }
      Text = "Scorecard - " + project.Name;
      // Four checks at 25 each give 0 to 100.
      scoreLabel.Text = "Score: " + passed * 25 + "%";
      switchToScoreCard();
    }

    public void switchToScoreCard()
    {
      Show();
      if (WindowState == FormWindowState.Minimized)
      {
        WindowState = FormWindowState.Normal;
      }
      Activate();
    }
}
}
