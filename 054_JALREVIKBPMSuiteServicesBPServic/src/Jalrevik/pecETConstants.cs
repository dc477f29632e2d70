using System;

namespace JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik
{
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ActivityDescriptionLanguage {
		
		private string languageIdField;
		
		private string descriptionField;
		
		private int defaultField;
		
		public string LanguageId {
			get {
				return this.languageIdField;
			}
			set {
				this.languageIdField = value;
			}
		}
		
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public int Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttribute {
		
		private string atrIdField;
		
		private AttributesAttributeDescription descriptionField;
		
		private string atrInitialValueField;
		
		private AttributesAttributeAtrInitialExtendedValue atrInitialExtendedValueField;
		
		private AttributesAttributeDocumentation documentationField;
		
		private AttributesAttributeExtendedDocumentation extendedDocumentationField;
		
		private object setActivitiesField;
		
		private object extendedPropertiesGroupsField;
		
		private int saveLogField;
		
		private int visibleFilterInboxField;
		
		private int atrDataTypeField;
		
		public string AtrId {
			get {
				return this.atrIdField;
			}
			set {
				this.atrIdField = value;
			}
		}
		
		public AttributesAttributeDescription Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public string AtrInitialValue {
			get {
				return this.atrInitialValueField;
			}
			set {
				this.atrInitialValueField = value;
			}
		}
		
		public AttributesAttributeAtrInitialExtendedValue AtrInitialExtendedValue {
			get {
				return this.atrInitialExtendedValueField;
			}
			set {
				this.atrInitialExtendedValueField = value;
			}
		}
		
		public AttributesAttributeDocumentation Documentation {
			get {
				return this.documentationField;
			}
			set {
				this.documentationField = value;
			}
		}
		
		public AttributesAttributeExtendedDocumentation ExtendedDocumentation {
			get {
				return this.extendedDocumentationField;
			}
			set {
				this.extendedDocumentationField = value;
			}
		}

		public object SetActivities {
			get {
				return this.setActivitiesField;
			}
			set {
				this.setActivitiesField = value;
			}
		}

		public object ExtendedPropertiesGroups {
			get {
				return this.extendedPropertiesGroupsField;
			}
			set {
				this.extendedPropertiesGroupsField = value;
			}
		}

		public int SaveLog {
			get {
				return this.saveLogField;
			}
			set {
				this.saveLogField = value;
			}
		}
		
		public int VisibleFilterInbox {
			get {
				return this.visibleFilterInboxField;
			}
			set {
				this.visibleFilterInboxField = value;
			}
		}
		
		public int AtrDataType {
			get {
				return this.atrDataTypeField;
			}
			set {
				this.atrDataTypeField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttributeDescription {
		
		private AttributesAttributeDescriptionLanguage[] languagesField;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Language", IsNullable=false)]
		public AttributesAttributeDescriptionLanguage[] Languages {
			get {
				return this.languagesField;
			}
			set {
				this.languagesField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttributeDescriptionLanguage {
		
		private string languageIdField;
		
		private string descriptionField;
		
		private int defaultField;
		
		public string LanguageId {
			get {
				return this.languageIdField;
			}
			set {
				this.languageIdField = value;
			}
		}
		
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public int Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttributeAtrInitialExtendedValue {
		
		private object dataField;
		
		private object fileNameField;
		
		private object contentTypeField;
		
		public object Data {
			get {
				return this.dataField;
			}
			set {
				this.dataField = value;
			}
		}
		
		public object FileName {
			get {
				return this.fileNameField;
			}
			set {
				this.fileNameField = value;
			}
		}
		
		public object ContentType {
			get {
				return this.contentTypeField;
			}
			set {
				this.contentTypeField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttributeDocumentation {
		
		private AttributesAttributeDocumentationLanguage[] languagesField;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Language", IsNullable=false)]
		public AttributesAttributeDocumentationLanguage[] Languages {
			get {
				return this.languagesField;
			}
			set {
				this.languagesField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttributeDocumentationLanguage {
		
		private string languageIdField;
		
		private string descriptionField;
		
		private int defaultField;
		
		public string LanguageId {
			get {
				return this.languageIdField;
			}
			set {
				this.languageIdField = value;
			}
		}
		
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public int Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttributeExtendedDocumentationExtDoc {
		
		private string nameField;
		
		private AttributesAttributeExtendedDocumentationExtDocDocumentation documentationField;
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public AttributesAttributeExtendedDocumentationExtDocDocumentation Documentation {
			get {
				return this.documentationField;
			}
			set {
				this.documentationField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttributeExtendedDocumentationExtDocDocumentation {
		
		private AttributesAttributeExtendedDocumentationExtDocDocumentationLanguage[] languagesField;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Language", IsNullable=false)]
		public AttributesAttributeExtendedDocumentationExtDocDocumentationLanguage[] Languages {
			get {
				return this.languagesField;
			}
			set {
				this.languagesField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class AttributesAttributeExtendedDocumentationExtDocDocumentationLanguage {
		
		private string languageIdField;
		
		private string descriptionField;
		
		private int defaultField;
		
		public string LanguageId {
			get {
				return this.languageIdField;
			}
			set {
				this.languageIdField = value;
			}
		}
		
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public int Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute("Attributes", Namespace="", IsNullable=false)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class InstDefinition {
		
		private InstDefinitionAttribute[] dataRiverAttributesField;
		
		private InstDefinitionAttribute[] jalrevikAttributesField;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Attribute", IsNullable=false)]
		public InstDefinitionAttribute[] DataRiverAttributes {
			get {
				return this.dataRiverAttributesField;
			}
			set {
				this.dataRiverAttributesField = value;
			}
		}
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Attribute", IsNullable=false)]
		public InstDefinitionAttribute[] JalrevikAttributes {
			get {
				return this.jalrevikAttributesField;
			}
			set {
				this.jalrevikAttributesField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class InstDefinitionAttribute {
		
		private string atrIdField;
		
		private string atrValueField;
		
		public string AtrId {
			get {
				return this.atrIdField;
			}
			set {
				this.atrIdField = value;
			}
		}
		
		public string AtrValue {
			get {
				return this.atrValueField;
			}
			set {
				this.atrValueField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class State {
		
		private int subProIdField;
		
		private int sttIdField;
		
		private StateCondition[] conditionsField;
		
		private object extendedPropertiesGroupsField;
		
		private StateDescription descriptionField;
		
		private StateSimulation simulationField;
		
		public int SubProId {
			get {
				return this.subProIdField;
			}
			set {
				this.subProIdField = value;
			}
		}
		
		public int SttId {
			get {
				return this.sttIdField;
			}
			set {
				this.sttIdField = value;
			}
		}
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Condition", IsNullable=false)]
		public StateCondition[] Conditions {
			get {
				return this.conditionsField;
			}
			set {
				this.conditionsField = value;
			}
		}

		public object ExtendedPropertiesGroups {
			get {
				return this.extendedPropertiesGroupsField;
			}
			set {
				this.extendedPropertiesGroupsField = value;
			}
		}
		
		public StateDescription Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public StateSimulation Simulation {
			get {
				return this.simulationField;
			}
			set {
				this.simulationField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateCondition {
		
		private int conditionIdField;
		
		private StateConditionEvalCode evalCodeField;
		
		private StateConditionNotifyEntity notifyEntityField;
		
		private StateConditionDescription descriptionField;
		
		private StateConditionMonoInstance monoInstanceField;
		
		private StateConditionSimulation simulationField;
		
		public int ConditionId {
			get {
				return this.conditionIdField;
			}
			set {
				this.conditionIdField = value;
			}
		}
		
		public StateConditionEvalCode EvalCode {
			get {
				return this.evalCodeField;
			}
			set {
				this.evalCodeField = value;
			}
		}
		
		public StateConditionNotifyEntity NotifyEntity {
			get {
				return this.notifyEntityField;
			}
			set {
				this.notifyEntityField = value;
			}
		}
		
		public StateConditionDescription Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public StateConditionMonoInstance MonoInstance {
			get {
				return this.monoInstanceField;
			}
			set {
				this.monoInstanceField = value;
			}
		}
		
		public StateConditionSimulation Simulation {
			get {
				return this.simulationField;
			}
			set {
				this.simulationField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateConditionNotifyEntity {
		
		private string typeField;
		
		private int actIdField;
		
		public string Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
		
		public int ActId {
			get {
				return this.actIdField;
			}
			set {
				this.actIdField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateConditionDescription {
		
		private StateConditionDescriptionLanguage[] languagesField;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Language", IsNullable=false)]
		public StateConditionDescriptionLanguage[] Languages {
			get {
				return this.languagesField;
			}
			set {
				this.languagesField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateConditionDescriptionLanguage {
		
		private string languageIdField;
		
		private string descriptionField;
		
		private int defaultField;
		
		public string LanguageId {
			get {
				return this.languageIdField;
			}
			set {
				this.languageIdField = value;
			}
		}
		
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public int Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateConditionMonoInstance {
		
		private StateConditionMonoInstanceAttribute[] attributesField;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Attribute", IsNullable=false)]
		public StateConditionMonoInstanceAttribute[] Attributes {
			get {
				return this.attributesField;
			}
			set {
				this.attributesField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateDescription {
		
		private StateDescriptionLanguage[] languagesField;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Language", IsNullable=false)]
		public StateDescriptionLanguage[] Languages {
			get {
				return this.languagesField;
			}
			set {
				this.languagesField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateDescriptionLanguage {
		
		private string languageIdField;
		
		private string descriptionField;
		
		private int defaultField;
		
		public string LanguageId {
			get {
				return this.languageIdField;
			}
			set {
				this.languageIdField = value;
			}
		}
		
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public int Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateSimulation {
		
		private StateSimulationCapacity capacityField;
		
		private StateSimulationCost costField;
		
		public StateSimulationCapacity Capacity {
			get {
				return this.capacityField;
			}
			set {
				this.capacityField = value;
			}
		}
		
		public StateSimulationCost Cost {
			get {
				return this.costField;
			}
			set {
				this.costField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateSimulationCapacity {
		
		private float quantityField;
		
		private float loadField;
		
		public float Quantity {
			get {
				return this.quantityField;
			}
			set {
				this.quantityField = value;
			}
		}
		
		public float Load {
			get {
				return this.loadField;
			}
			set {
				this.loadField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class StateSimulationCost {
		
		private float valueField;
		
		private int unitTimeField;
		
		public float Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
		
		public int UnitTime {
			get {
				return this.unitTimeField;
			}
			set {
				this.unitTimeField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class SubProcess {
		
		private int subProIdField;
		
		private SubProcessActivity[] activitiesField;
		
		private SubProcessState[] statesField;
		
		private object extendedPropertiesGroupsField;
		
		private int subProcessStateIdField;
		
		private SubProcessDescription descriptionField;
		
		public int SubProId {
			get {
				return this.subProIdField;
			}
			set {
				this.subProIdField = value;
			}
		}
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Activity", IsNullable=false)]
		public SubProcessActivity[] Activities {
			get {
				return this.activitiesField;
			}
			set {
				this.activitiesField = value;
			}
		}
		
		[System.Xml.Serialization.XmlArrayItemAttribute("State", IsNullable=false)]
		public SubProcessState[] States {
			get {
				return this.statesField;
			}
			set {
				this.statesField = value;
			}
		}

		public object ExtendedPropertiesGroups {
			get {
				return this.extendedPropertiesGroupsField;
			}
			set {
				this.extendedPropertiesGroupsField = value;
			}
		}

		public int SubProcessStateId {
			get {
				return this.subProcessStateIdField;
			}
			set {
				this.subProcessStateIdField = value;
			}
		}
		
		public SubProcessDescription Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class SubProcessState {
		
		private int sttIdField;
		
		private SubProcessStateCondition[] conditionsField;
		
		public int SttId {
			get {
				return this.sttIdField;
			}
			set {
				this.sttIdField = value;
			}
		}
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Condition", IsNullable=false)]
		public SubProcessStateCondition[] Conditions {
			get {
				return this.conditionsField;
			}
			set {
				this.conditionsField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class SubProcessDescription {
		
		private SubProcessDescriptionLanguage[] languagesField;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("Language", IsNullable=false)]
		public SubProcessDescriptionLanguage[] Languages {
			get {
				return this.languagesField;
			}
			set {
				this.languagesField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class SubProcessDescriptionLanguage {
		
		private string languageIdField;
		
		private string descriptionField;
		
		private int defaultField;
		
		public string LanguageId {
			get {
				return this.languageIdField;
			}
			set {
				this.languageIdField = value;
			}
		}
		
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public int Default {
			get {
				return this.defaultField;
			}
			set {
				this.defaultField = value;
			}
		}
	}
}
