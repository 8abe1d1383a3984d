/*
 * Command-line client that runs the tasks query through a TasksDomainContext. With "add owner
 * subject" it adds a task, and with "edit id owner subject" it changes a loaded task; either way
 * it submits the change, then prints every task the context holds. Any failure is printed as its
 * exception type and innermost message.
 */
using System;
using System.Linq;
using Bridezo.Silverlight.nTier.Services;

namespace Client
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            try
            {
                var context = new TasksDomainContext();
                context.Load(context.GetTasksQuery());
                // With no arguments, args[0] throws IndexOutOfRangeException, and the catch below
                // prints it instead of listing tasks.
                if (args[0] == "add")
                {
                    context.Tasks.Add(new Task { Owner = args[1], Subject = args[2] });
                    context.SubmitChanges();
                }
                else if (args[0] == "edit")
                {
                    // A malformed id makes Guid.Parse throw FormatException, which is printed the
                    // same way.
                    var task = context.Tasks.FirstOrDefault(t => t.Id == Guid.Parse(args[1]));
                    if (task == null)
                    {
                        Console.WriteLine("No task " + args[1]);
                        return;
                    }
                    task.Owner = args[2];
                    task.Subject = args[3];
                    context.SubmitChanges();
                }
                foreach (var task in context.Tasks)
                {
                    Console.WriteLine("{0} {1}: {2} ({3})", task.Id, task.Owner, task.Subject, task.AddedOn);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("{0}: {1}", exception.GetType().Name, exception.GetBaseException().Message);
            }
        }
    }
}
