/*
 * Serves tasks to clients through a RIA domain service, keeping them in static lists that all
 * service instances share for the process's life. Queries return three seeded tasks followed by
 * inserted ones, and updates copy owner and subject onto the stored task with the same id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.DomainServices.Server;
using System.ServiceModel.DomainServices.Hosting;

namespace Bridezo.Silverlight.nTier.Services
{
    [EnableClientAccess()]
    [ServiceBehavior(AddressFilterMode = AddressFilterMode.Any)]
    public class TasksDomainService : DomainService
    {
        private static List<Task> addedTasks;
        private static List<Task> persistedTasks = new List<Task>();

        /// <summary>
        /// Creates a new tasks domain service.
        /// </summary>
        public TasksDomainService()
        {
            // The list is created only once, so later instances still see earlier inserts.
            if(addedTasks == null)
                addedTasks = new List<Task>();
        }

        [Insert()]
        public void AddTask(Task task)
        {
            // Any id sent by the client is replaced here.
            task.Id = Guid.NewGuid();
            task.AddedOn = DateTime.Now;
            addedTasks.Add(task);
        }

        [Update()]
        public void UpdateTask(Task task)
        {
            var existing = this.GetTasks().FirstOrDefault(o => o.Id == task.Id);
            // An update for an unknown id is ignored.
            if (existing == null)
                return;
            existing.Owner = task.Owner;
            existing.Subject = task.Subject;
        }

        [Query()]
        public IQueryable<Task> GetTasks()
        {
            // Seeding happens on the first query, including one made from UpdateTask.
            if (persistedTasks.Count == 0)
            {
                persistedTasks.Add(new Task("Alice", "Finish article"));
                persistedTasks.Add(new Task("Bob", "Prepare RIA session."));
                persistedTasks.Add(new Task("Carol", "Finish Silverlight project."));
            }

            return persistedTasks.Concat(addedTasks).AsQueryable();
        }

        public override bool Submit(ChangeSet changeSet)
        {
            return base.Submit(changeSet);
        }
    }
}
