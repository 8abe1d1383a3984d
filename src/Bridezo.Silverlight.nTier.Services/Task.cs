using System;
using System.ComponentModel.DataAnnotations;

namespace Bridezo.Silverlight.nTier.Services
{
    public class Task
    {
        [Key()]
        public Guid Id { get; set; }

        /// <summary>
        /// Neither constructor sets this, so it stays null until assigned.
        /// </summary>
        public DateTime? AddedOn { get; set; }
        public string Owner { get; set; }
        public string Subject { get; set; }

        /// <summary>
        /// Creates a new task.
        /// </summary>
        public Task()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Creates a new task for a given owner.
        /// </summary>
        public Task(string owner, string subject)
        {
            // This constructor does not chain to the parameterless one, so it must assign its own
            // key.
            this.Id = Guid.NewGuid();
            this.Owner = owner;
            this.Subject = subject;
        }
    }
}
