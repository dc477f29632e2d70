using System;
using System.Text;
using System.Messaging;

using System.ComponentModel;

namespace JALREVIK.BPMSuite.Services.BPService.Entities.Validation
{
    #region Broken Rules

    /// <summary>
    /// Implements a broken business rule including
    /// a description of the rule that was not satisfied.
    /// </summary>
    [Serializable()]
    public class BrokenRule
    {
        private string _ruleName;
        private string _description;
        private string _property;
        /// <summary>
        /// Prevent use of default constructor by general code
        /// </summary>
        private BrokenRule()
        {
        }

        // This constructor is marked internal because it is designed
        // for use by other objects in this assembly.
        internal BrokenRule(ValidationRuleInfo rule)
        {
            // Values are copied at construction, so later changes to the rule do not show here.
            _ruleName = rule.RuleName;
            _description = rule.ValidationRuleArgs.Description;
            _property = rule.ValidationRuleArgs.PropertyName;
        }

        /// Gets the name of the rule that has been violated
        public string RuleName
        {
            get { return _ruleName; }
        }

        /// Gets a description of the violation
        public string Description
        {
            get { return _description; }
        }

        /// Gets the name of the violated property associated with the rule.
        public string Property
        {
            get { return _property; }
        }
    }

    /// <summary>
    /// A collection of <see cref="BrokenRule"/> objects describing
    /// all broken business rules for the object.
    /// </summary>
    [Serializable()]
    public class BrokenRulesList : BindingList<BrokenRule>
    {
        #region Enumerator

        /// <summary>
        /// Returns the first broken rule of the given property
        /// </summary>
        public BrokenRule GetFirstBrokenRule(string property)
        {
            // The match is exact and case-sensitive, and a null property finds rules whose
            // Property is null. Returns null when nothing matches.
            foreach (BrokenRule r in this)
                if (r.Property == property)
                    return r;
            return null;
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Only this assembly creates or fills the list.
        /// </summary>
        internal BrokenRulesList() { }

        internal void Add(ValidationRuleInfo rule)
        {
            // Dropping any earlier entry with this RuleName first keeps at most one entry per
            // name, and a re-added rule moves to the end. BindingList raises a ListChanged for
            // each step.
            Remove(rule);

            // create the BrokenRule object and add it
            this.Add(new BrokenRule(rule));
        }

        internal void Remove(ValidationRuleInfo rule)
        {
            // Scanning backwards and stopping at the first hit removes only the last entry with
            // that name.
            for (int index = this.Count - 1; index >= 0; index--)
            {
                if (this[index].RuleName == rule.RuleName)
                { this.RemoveAt(index); return; }
            }
        }
        #endregion // Internal Methods

        #region ToString

        public string GetPropertyErrorDescriptions(string propertyName)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            bool first = true;
            foreach (BrokenRule rule in this)
            {
                // A null or empty name selects every rule; otherwise the match is exact and
                // case-sensitive.
                if (string.IsNullOrEmpty(propertyName) || string.Equals(rule.Property, propertyName))
                {
                    // Descriptions are joined by Environment.NewLine with none trailing; for
                    // example, "A" and "B" give "A", newline, "B".
                    if (first)
                        first = false;
                    else
                        builder.Append(Environment.NewLine);
                    builder.Append(rule.Description);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Convert the collection of broken business rules to a
        /// human readable string.
        /// </summary>
        public override string ToString()
        {
            return GetPropertyErrorDescriptions(null);
        }
        #endregion // ToString
    }
}
#endregion // BrokenRulesList
