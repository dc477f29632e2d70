/*
 * Plain data shapes: a response holding a list of external links, each with an id, a description
 * and a URL parameter.
 */
using System.Web;
using System.Web.Mvc;
using Microsoft.AspNet.Identity.Owin;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Jalrevik.DG.Controllers
{
    public class ExternalLinkResponse
    {
        /// <summary>
        /// A public field rather than a property; it stays null until assigned.
        /// </summary>
        public List<ExternalLink> ExternalLinks;
    }

    public class ExternalLink
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string URLParam { get; set; }
    }
}
