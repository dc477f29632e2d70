/*
 * Holds a child entity type value of generic type and exposes it as an untyped Enum through
 * IChildEntityProperty.
 */
using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;


namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	public class ChildEntityProperty<ChildEntityTypesEnum> : IChildEntityProperty
	{
		private ChildEntityTypesEnum name;
		public ChildEntityTypesEnum Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public Enum ChildEntityType
		{
			get
			{
				// Yields null when the type argument is not an enum type.
				return Name as Enum;
			}
		}
	}
}
