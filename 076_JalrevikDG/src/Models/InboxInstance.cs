/*
 * Holds one inbox row: an instance id and description, a person's name and email, the start time,
 * a due flag with a nullable DueLog date, a lock flag, a sub-process id and an unread flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class InboxInstance
    {
        public string Description { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public DateTime Started { get; set; }
        public bool Due { get; set; }
        public DateTime? DueLog { get; set; }
        public int InsId { get; set; }
        public bool Locked { get; set; }
        public int SubProId { get; set; }
        public bool IsUnRead { get; set; }
    }
}
