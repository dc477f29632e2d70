/*
 * A serializable value type with three string properties, Message, Type and Description, each null
 * until set.
 */
using System;

 namespace JALREVIK.BPMSuite.Login.Structs
{
	[Serializable()]
	public struct LoginError
	{
		private string m_szMessage;
		private string m_szDescription;
		private string m_szType;

		public string Message
		{
			get { return m_szMessage; }
			set { m_szMessage = value; }
		}
		
		public string Type
		{
			get { return m_szType; }
			set { m_szType = value; }
		}

		public string Description
		{
			get { return m_szDescription; }
			set { m_szDescription = value; }
		}
	}
}
