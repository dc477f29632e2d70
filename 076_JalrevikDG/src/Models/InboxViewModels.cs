/*
 * Wraps the inbox instances for a view; the constructor starts the list empty rather than null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class InboxViewModels
    {
        public InboxViewModels()
        {
            Instances = new List<InboxInstance>();
        }
        public List<InboxInstance> Instances { get; set; }
    }
}
