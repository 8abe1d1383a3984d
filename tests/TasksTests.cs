/*
 * Tests the tasks service in two ways: by submitting change sets straight to service instances,
 * and by driving the client context against the service hosted on a local port. The extern alias
 * keeps the client-side Task and context apart from the server Task, which shares their namespace.
 * Both tests expect state written through one service instance to be visible to the next.
 */
extern alias client;

using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using Bridezo.Silverlight.nTier.Services;
using Xunit;
using ClientTask = client::Bridezo.Silverlight.nTier.Services.Task;
using TasksDomainContext = client::Bridezo.Silverlight.nTier.Services.TasksDomainContext;

namespace Tests
{
    public class TasksTests
    {
        /// <summary>
        /// Wraps one entity in a single-entry change set and submits it directly, with no host or
        /// serialization in between.
        /// </summary>
        private static void Submit(EntityOperationType operation, Task task)
        {
            new TasksDomainService().Submit(new ChangeSet(new[] { new ChangeSetEntry { Entity = task, Operation = operation } }));
        }

        [Fact]
        public void UpdateChangesAKeptTaskAndLeavesAnUnknownOneAlone()
        {
            var task = new Task("Erin", "Draft");
            Submit(EntityOperationType.Insert, task);
            Submit(EntityOperationType.Update, new Task("Frank", "Review") { Id = task.Id });
            // An update for a task that was never inserted is expected not to create one.
            var unknown = new Task("Grace", "Lost");
            Submit(EntityOperationType.Update, unknown);
            var sample = new TasksDomainService().GetTasks().First();
            Submit(EntityOperationType.Update, new Task(sample.Owner, "Edited") { Id = sample.Id });
            var tasks = new TasksDomainService().GetTasks().ToList();
            Assert.Contains(tasks, t => t.Id == task.Id && t.Owner == "Frank" && t.Subject == "Review");
            Assert.DoesNotContain(tasks, t => t.Id == unknown.Id);
            Assert.Contains(tasks, t => t.Id == sample.Id && t.Subject == "Edited");
        }

        [Fact]
        public void ContextListsAddsAndEditsTasksThroughTheHost()
        {
            // Binding to port 0 lets the system pick a free port, and the listener is then stopped
            // so the host can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var host = new DomainServiceHost(typeof(TasksDomainService), new Uri("http://127.0.0.1:" + port + "/"));
            host.Open();
            try
            {
                var address = host.Description.Endpoints[0].Address.Uri;
                var context = new TasksDomainContext(address);
                context.Load(context.GetTasksQuery());
                Assert.Equal(new[] { "Alice", "Bob", "Carol" }, context.Tasks.Take(3).Select(t => t.Owner));

                var task = new ClientTask { Owner = "Dave", Subject = "Write tests" };
                context.Tasks.Add(task);
                context.SubmitChanges();
                // SubmitChanges copies the returned data members back onto the client entity, so
                // an Id and AddedOn set by the service show up here.
                Assert.NotEqual(Guid.Empty, task.Id);
                Assert.NotNull(task.AddedOn);

                task.Subject = "Write more tests";
                context.SubmitChanges();
                var second = new TasksDomainContext(address);
                second.Load(second.GetTasksQuery());
                Assert.Equal("Write more tests", second.Tasks.Single(t => t.Id == task.Id).Subject);

                task.Owner = "Eve";
                // Owner was changed but not submitted, and Load skips a task already in the set
                // with the same identity, so the local value is expected to survive the reload.
                context.Load(context.GetTasksQuery());
                Assert.Equal("Eve", context.Tasks.Single(t => t.Id == task.Id).Owner);
            }
            finally
            {
                host.Close();
            }
        }
    }
}
