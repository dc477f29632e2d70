/*
 * A mutable value type holding the user's name, token, OrgId, UoId and PrfId, descriptions and
 * language. Login fills it in BuildUserInfo and LoginUser and returns it through its UserInfo
 * property. Because it is a struct, that property hands out a copy, so changes made by a caller do
 * not reach Login's stored value.
 */
using System;

 namespace JALREVIK.BPMSuite.Login.Structs
{
	public struct UserInfo
	{
		private string m_szUserName;
		private string m_szPassword;
		private string m_szOrgId;
		private string m_szUoId;
		private string m_szPrfId;
		private string m_szOrgDesc;
		private string m_szPrfDesc;
		private string m_szLng;
		private string m_szUoDesc;
		private string m_szOrgUoDesc;
		private string m_szGuid;


		public string Guid
		{
			get { return m_szGuid; }
			set { m_szGuid = value; }
		}


		public string UserName
		{
			get { return m_szUserName; }
			set { m_szUserName = value; }
		}

		public string Password
		{
			get { return m_szPassword; }
			set { m_szPassword = value; }
		}

		public string OrgId
		{
			get { return m_szOrgId; }
			set { m_szOrgId = value; }
		}

		public string UoId
		{
			get { return m_szUoId; }
			set { m_szUoId = value; }
		}

		public string PrfId
		{
			get { return m_szPrfId; }
			set { m_szPrfId = value; }
		}

		public string OrgDescription
		{
			get { return m_szOrgDesc; }
			set { m_szOrgDesc = value; }
		}
		
		public string PrfDescription
		{
			get { return m_szPrfDesc; }
			set { m_szPrfDesc = value; }
		}
		
		public string UoDescription
		{
			get { return m_szUoDesc; }
			set { m_szUoDesc = value; }
		}

		public string OrgUoDescription
		{
			get { return m_szOrgUoDesc; }
			set { m_szOrgUoDesc = value; }
		}
		
		public string LanguageId
		{
			get { return m_szLng; }
			set { m_szLng = value; }
		}
	}
}
