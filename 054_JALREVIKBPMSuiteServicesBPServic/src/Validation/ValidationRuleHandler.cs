namespace JALREVIK.BPMSuite.Services.BPService.Entities.Validation
{
    /// <summary>
    /// Represents the method that validates a rule against a target object.
    /// </summary>
	public delegate bool ValidationRuleHandler(object target, ValidationRuleArgs e);
}
