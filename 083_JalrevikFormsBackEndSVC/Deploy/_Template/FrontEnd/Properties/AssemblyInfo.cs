using System.Reflection;

[assembly: AssemblyTitle("Jalrevik.Forms.App.WebApplication")]
