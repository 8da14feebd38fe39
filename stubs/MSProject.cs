// Stand-in for MS Project's object model (Interop.MSProject): only the members RenviLio reads.
using System.Collections.Generic;

namespace Interop.MSProject
{
public interface _MSProject { Project ActiveProject { get; } }

public class ApplicationClass : _MSProject { public Project ActiveProject { get; set; } }

public class Project { public string Name; public Tasks Tasks = new Tasks(); }

public class Tasks : List<Task> { }

public class Task
{
    public object Summary, ConstraintType, Duration, TotalSlack;
    public string Predecessors, Successors;
}
}
