using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JALREVIK.BPMSuite.Services.BPService.Entities.Validation
{
    /// <summary> The property a rule checks, its display name and the text of the last failure. </summary>
    [Serializable]
    public class ValidationRuleArgs
    {
        public ValidationRuleArgs(string propertyName) : this(propertyName, propertyName) { }

        public ValidationRuleArgs(string propertyName, string friendlyName)
        {
            PropertyName = propertyName;
            FriendlyName = friendlyName;
        }

        public string PropertyName { get; private set; }
        public string FriendlyName { get; private set; }
        public string Description { get; set; }

        public override string ToString() { return PropertyName; }
    }

    /// <summary> A rule bound to a target: handler plus arguments. </summary>
    [Serializable]
    public class ValidationRuleInfo
    {
        private readonly object _target;
        private readonly ValidationRuleHandler _handler;
        private readonly ValidationRuleArgs _args;

        public ValidationRuleInfo(object target, ValidationRuleHandler handler, ValidationRuleArgs args)
        {
            _target = target;
            _handler = handler;
            _args = args;
        }

        /// <summary> "rule://Handler/Property", unique per handler and property. </summary>
        public string RuleName { get { return "rule://" + _handler.Method.Name + "/" + _args.PropertyName; } }

        public ValidationRuleArgs ValidationRuleArgs { get { return _args; } }

        public bool Invoke() { return _handler(_target, _args); }
    }

    /// <summary> The rules of one entity and the rules broken at the last validation. </summary>
    public class ValidationRules
    {
        private readonly object _target;
        private readonly List<ValidationRuleInfo> _rules = new List<ValidationRuleInfo>();
        private readonly BrokenRulesList _broken = new BrokenRulesList();

        public ValidationRules(object target)
        {
            _target = target;
        }

        public void AddRule(ValidationRuleHandler handler, ValidationRuleArgs args)
        {
            _rules.Add(new ValidationRuleInfo(_target, handler, args));
        }

        /// <summary> Runs every rule; true when none is broken. </summary>
        public bool ValidateRules()
        {
            return ValidateRules(null);
        }

        /// <summary> Runs the rules of one property (all when null); true when none of them is broken. </summary>
        public bool ValidateRules(string propertyName)
        {
            bool ok = true;
            foreach (ValidationRuleInfo rule in _rules)
            {
                if (propertyName != null && rule.ValidationRuleArgs.PropertyName != propertyName)
                    continue;
                if (rule.Invoke())
                    _broken.Remove(rule);
                else
                {
                    _broken.Add(rule);
                    ok = false;
                }
            }
            return ok;
        }

        public bool IsValid { get { return _broken.Count == 0; } }

        public BrokenRulesList GetBrokenRules() { return _broken; }
    }

    /// <summary> The common rules of the generated entities. </summary>
    public static class CommonRules
    {
        /// <summary> The property must not be null. </summary>
        public static bool NotNull(object target, ValidationRuleArgs e)
        {
            if (GetValue(target, e.PropertyName) != null)
                return true;
            e.Description = e.FriendlyName + " cannot be null.";
            return false;
        }

        /// <summary> A string property may hold at most MaxLength characters (null passes). </summary>
        public static bool StringMaxLength(object target, ValidationRuleArgs e)
        {
            MaxLengthRuleArgs args = e as MaxLengthRuleArgs;
            string value = GetValue(target, e.PropertyName) as string;
            if (args == null || value == null || value.Length <= args.MaxLength)
                return true;
            e.Description = string.Format("{0} can not exceed {1} characters.", e.FriendlyName, args.MaxLength);
            return false;
        }

        private static object GetValue(object target, string propertyName)
        {
            PropertyDescriptor p = TypeDescriptor.GetProperties(target).Find(propertyName, false);
            return p == null ? null : p.GetValue(target);
        }

        /// <summary> Arguments of StringMaxLength. </summary>
        [Serializable]
        public class MaxLengthRuleArgs : ValidationRuleArgs
        {
            public MaxLengthRuleArgs(string propertyName, string friendlyName, int maxLength) : base(propertyName, friendlyName)
            {
                MaxLength = maxLength;
            }

            public int MaxLength { get; private set; }
        }
    }
}
