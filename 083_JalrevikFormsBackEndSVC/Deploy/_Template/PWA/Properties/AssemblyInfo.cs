using System.Reflection;

[assembly: AssemblyTitle("Jalrevik.Forms.App.PWA")]
