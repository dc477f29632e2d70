using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// The members every generated entity exposes to the data layer.
    /// </summary>
    public interface IEntity
    {
        string EntityTrackingKey { get; set; }
        EntityState EntityState { get; set; }
        object ParentCollection { get; set; }
        bool IsEntityTracked { get; set; }
    }

    /// <summary>
    /// State, change tracking and validation shared by the generated entities.
    /// </summary>
    [Serializable]
    public abstract class EntityBaseCore : IEntity, INotifyPropertyChanged
    {
        [NonSerialized]
        private ValidationRules _validationRules;
        private bool _isEntityTracked;
        [NonSerialized]
        private bool _suppressEntityEvents;

        /// <summary> True for an entity created by a binding list's AddNew until its first EndEdit. </summary>
        [NonSerialized]
        protected bool bindingIsNew;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [XmlIgnore, Browsable(false)] public abstract string TableName { get; }
        [XmlIgnore, Browsable(false)] public abstract string[] TableColumns { get; }
        [XmlIgnore, Browsable(false)] public abstract string EntityTrackingKey { get; set; }
        [XmlIgnore, Browsable(false)] public abstract EntityState EntityState { get; set; }
        [XmlIgnore, Browsable(false)] public abstract object ParentCollection { get; set; }

        [XmlIgnore, Browsable(false)]
        public virtual bool IsDeleted { get { return EntityState == EntityState.Deleted; } }

        [XmlIgnore, Browsable(false)]
        public virtual bool IsDirty { get { return EntityState != EntityState.Unchanged; } }

        [XmlIgnore, Browsable(false)]
        public bool IsEntityTracked { get { return _isEntityTracked; } set { _isEntityTracked = value; } }

        [XmlIgnore, Browsable(false)]
        public bool SuppressEntityEvents { get { return _suppressEntityEvents; } set { _suppressEntityEvents = value; } }

        /// <summary> The rules of this entity; filled by <see cref="AddValidationRules"/> on first use. </summary>
        [XmlIgnore, Browsable(false)]
        protected ValidationRules ValidationRules
        {
            get
            {
                if (_validationRules == null)
                {
                    _validationRules = new ValidationRules(this);
                    AddValidationRules();
                }
                return _validationRules;
            }
        }

        protected virtual void AddValidationRules() { }

        public virtual void Validate() { ValidationRules.ValidateRules(); }

        [XmlIgnore, Browsable(false)]
        public virtual bool IsValid { get { Validate(); return ValidationRules.IsValid; } }

        [XmlIgnore, Browsable(false)]
        public virtual BrokenRulesList BrokenRulesList { get { return ValidationRules.GetBrokenRules(); } }

        /// <summary> Marks the entity saved: Unchanged, not deleted. </summary>
        public virtual void AcceptChanges()
        {
            EntityState = EntityState.Unchanged;
        }

        public abstract void CancelChanges();

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (!SuppressEntityEvents && PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Base of the generated key classes.
    /// </summary>
    [Serializable]
    public abstract class EntityKeyBase : IEntityKey
    {
        public abstract void Load(IDictionary values);
        public abstract IDictionary ToDictionary();
    }
}
