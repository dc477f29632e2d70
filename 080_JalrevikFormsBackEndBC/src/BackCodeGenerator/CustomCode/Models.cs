using System;
using System.Collections.Generic;
using RF = Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;

namespace Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.CustomCode
{
    /// <summary>
    /// What every back-end template writes namespaces from: the generated project's namespaces by
    /// kind, as DeployBC.GetNamespace reads them from the configuration.
    /// </summary>
    public abstract class BackEndModel
    {
        protected BackEndModel()
        {
            NameSpaces = new Dictionary<DeployBC.Namespace, string>();
            foreach (DeployBC.Namespace ns in Enum.GetValues(typeof(DeployBC.Namespace)))
                NameSpaces[ns] = DeployBC.GetNamespace(ns);
        }

        public Dictionary<DeployBC.Namespace, string> NameSpaces { get; private set; }
    }

    /// <summary>Model of TemplateDAC: one table of the data source and the class name suffixes.</summary>
    public class DACModel : BackEndModel
    {
        public DACModel(Elrevio.Framework.DataBase.DataEntities.Table pTable, string pszDACSuffix, string pszBESuffix)
        {
            Table = pTable;
            DACSuffix = pszDACSuffix;
            BESuffix = pszBESuffix;
        }

        public Elrevio.Framework.DataBase.DataEntities.Table Table { get; private set; }
        public string DACSuffix { get; private set; }
        public string BESuffix { get; private set; }
    }

    /// <summary>Model of TemplateDACVistas: one view of the data source and the class name suffixes.</summary>
    public class DACModelView : BackEndModel
    {
        public DACModelView(RF.View pView, string pszDACSuffix, string pszBESuffix)
        {
            View = pView;
            DACSuffix = pszDACSuffix;
            BESuffix = pszBESuffix;
        }

        public RF.View View { get; private set; }
        public string DACSuffix { get; private set; }
        public string BESuffix { get; private set; }
    }

    /// <summary>Model of TemplateAPIController: a table or a view (the other one null).</summary>
    public class ModelAPIController : BackEndModel
    {
        public ModelAPIController(Elrevio.Framework.DataBase.DataEntities.Table pTable, RF.View pView)
        {
            Table = pTable;
            View = pView;
        }

        public Elrevio.Framework.DataBase.DataEntities.Table Table { get; private set; }
        public RF.View View { get; private set; }
    }

    /// <summary>Model of TemplateJalrevikAttributesBE: the process's engine attribute names.</summary>
    public class JalrevikAttributesBEModel : BackEndModel
    {
        public JalrevikAttributesBEModel(string[] paszJalrevikAttributes, string pszBESuffix)
        {
            JalrevikAttributes = paszJalrevikAttributes;
            BESuffix = pszBESuffix;
        }

        public string[] JalrevikAttributes { get; private set; }
        public string BESuffix { get; private set; }
    }
}
