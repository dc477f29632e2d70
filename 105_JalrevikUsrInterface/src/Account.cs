/*
 * Reads and writes a user's account settings, which are kept in the user's stored definition as an
 * XML document encoded as UTF-16 bytes. The read paths fetch the user through
 * Engine.UsrGetOneUser, decode the first record's definition with Encoding.Unicode and query
 * elements under /UsrDefinition/Account through AccountValue. Locking and unlocking change the
 * Locked element and write the re-encoded XML back through DataService. UsrUpdateAccount does not
 * touch storage: it rewrites values under /Account in a node the caller supplies and returns that
 * same node. AccountCOM exposes all of this under a second ProgId.
 */
using System;
using System.Xml;
using System.Text;
using System.Runtime.InteropServices;
using EntityUser = JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using ShieldDataEngine = JALREVIK.BPMSuite.Common.DorteRen.Engine;

namespace Jalrevik.UsrInterface
{
	[ProgId("UsrInterface.Account")]
	public class Account
	{
		/// <summary>
		/// Overwrites seven elements under /Account in the given node, in place. Each element is
		/// written one of two ways: if its first child is a CDATA section, only that section's text
		/// is replaced, so the CDATA wrapper survives; otherwise setting InnerText replaces every
		/// child with one text node. If any of the seven elements is missing, SelectSingleNode
		/// returns null and the resulting exception is rewrapped below.
		/// </summary>
		public XmlNode UsrUpdateAccount(XmlNode pXmlUsrDefinition,
			Int16 pChangeNextLogon,
			Int32 pDaysToExpire,
			Int32 pInvalidsAttemps,
			Int32 pInvalidsAttempsCount,
			Int32 pPwdLenght,
			Int16 pLocked,
			DateTime pExpireDate)
		{
			try
			{
				if (pXmlUsrDefinition.SelectSingleNode("/Account/ChangeNextLogon").FirstChild != null && 
					pXmlUsrDefinition.SelectSingleNode("/Account/ChangeNextLogon").FirstChild.NodeType == XmlNodeType.CDATA)  
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/ChangeNextLogon").FirstChild.InnerText = pChangeNextLogon.ToString();
				}
				else 
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/ChangeNextLogon").InnerText = pChangeNextLogon.ToString();
				}
				if (pXmlUsrDefinition.SelectSingleNode("/Account/DaysToExpire").FirstChild != null && 
					pXmlUsrDefinition.SelectSingleNode("/Account/DaysToExpire").FirstChild.NodeType == XmlNodeType.CDATA)  
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/DaysToExpire").FirstChild.InnerText = pDaysToExpire.ToString();
				}
				else 
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/DaysToExpire").InnerText = pDaysToExpire.ToString();
				}
				if (pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttemps").FirstChild != null && 
					pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttemps").FirstChild.NodeType == XmlNodeType.CDATA)  
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttemps").FirstChild.InnerText = pInvalidsAttemps.ToString();
				}
				else 
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttemps").InnerText = pInvalidsAttemps.ToString();
				}
				if (pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttempsCount").FirstChild != null
					&& pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttempsCount").FirstChild.NodeType == XmlNodeType.CDATA)  
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttempsCount").FirstChild.InnerText = pInvalidsAttempsCount.ToString();
				}
				else 
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttempsCount").InnerText = pInvalidsAttempsCount.ToString();
				}
				if (pXmlUsrDefinition.SelectSingleNode("/Account/PwdLength").FirstChild != null && 
					pXmlUsrDefinition.SelectSingleNode("/Account/PwdLength").FirstChild.NodeType == XmlNodeType.CDATA)  
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/PwdLength").FirstChild.InnerText = pPwdLenght.ToString();
				}
				else 
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/PwdLength").InnerText = pPwdLenght.ToString();
				}
				if (pXmlUsrDefinition.SelectSingleNode("/Account/Locked").FirstChild != null && 
					pXmlUsrDefinition.SelectSingleNode("/Account/Locked").FirstChild.NodeType == XmlNodeType.CDATA)  
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/Locked").FirstChild.InnerText = pLocked.ToString();
				}
				else 
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/Locked").InnerText = pLocked.ToString();
				}
				// An expiry date that is not in the future is replaced. For example, a date of
				// yesterday becomes the current time plus 45 days, while a date of next week is
				// kept as is.
				if (pExpireDate <= DateTime.Now)
				{
					pExpireDate = DateTime.Now.AddDays(45);
				}
				if (pXmlUsrDefinition.SelectSingleNode("/Account/ExpireDate").FirstChild != null && 
					pXmlUsrDefinition.SelectSingleNode("/Account/ExpireDate").FirstChild.NodeType == XmlNodeType.CDATA)  
				{
					// The date is written with the current culture's format, which is also the
					// format DateTime.TryParse expects when AccountValidateUser reads it back.
					pXmlUsrDefinition.SelectSingleNode("/Account/ExpireDate").FirstChild.InnerText = pExpireDate.ToString();
				}
				else 
				{
					pXmlUsrDefinition.SelectSingleNode("/Account/ExpireDate").InnerText = pExpireDate.ToString();
				}
				return pXmlUsrDefinition;
			}
			catch (Exception ex)
			{
				// The whole inner exception text, stack included, is placed in the new message.
				// Any failure above reaches the caller only as this plain Exception.
				throw new Exception("Error: problemas al intentar datos de una cuenta de Usuario.\n\rDetalle: " + ex.ToString());
			}
		}

		/// <summary>
		/// The state of the user's account: 0 valid, 1 locked, 2 the password must be changed
		/// (ChangeNextLogon, or expired: ExpireDate past with DaysToExpire), 4 wrong password,
		/// 6 no such user, 7 the definition cannot be read. pbNewPassword: pUsrPwd is the password
		/// about to be set, so only the user and the lock are checked.
		/// </summary>
		public string AccountValidateUser(string pUsrId, string pUsrPwd)
		{
			return AccountValidateUser(pUsrId, pUsrPwd, false);
		}

		/// <summary>
		/// The checks run in a fixed order and the first match decides the result. Because the lock
		/// is checked before the password, a locked account returns "1" whatever password is given.
		/// </summary>
		public string AccountValidateUser(string pUsrId, string pUsrPwd, bool pbNewPassword)
		{
			EntityUser.Users oUsers = new Engine().UsrGetOneUser(pUsrId);
			if (oUsers == null || oUsers.Count == 0)
				return "6";
			XmlDocument xmlUsrDefinition = new XmlDocument();
			try
			{
				xmlUsrDefinition.LoadXml(Encoding.Unicode.GetString(oUsers[0].UsrDefinition));
			}
			catch (Exception)
			{
				return "7";
			}
			if (AccountValue(xmlUsrDefinition, "Locked") == "1")
				return "1";
			if (pbNewPassword)
				return "0";
			// The stored UsrPwd is compared with the trimmed value ShieldData produces from the
			// given password. The comparison is an ordinal string inequality.
			if (oUsers[0].UsrPwd != ShieldDataEngine.ShieldData(pUsrPwd).Trim())
				return "4";
			if (AccountValue(xmlUsrDefinition, "ChangeNextLogon") == "1")
				return "2";
			int intDays;
			DateTime dtExpire;
			// An expiry only counts when DaysToExpire parses to a value above zero and ExpireDate
			// parses to a past time. For example, DaysToExpire 30 with ExpireDate yesterday gives
			// "2". DaysToExpire 0, or an empty or unparsable value, skips the expiry check and
			// gives "0".
			if (Int32.TryParse(AccountValue(xmlUsrDefinition, "DaysToExpire"), out intDays) && intDays > 0
				&& DateTime.TryParse(AccountValue(xmlUsrDefinition, "ExpireDate"), out dtExpire) && dtExpire < DateTime.Now)
				return "2";
			return "0";
		}

		/// <summary>
		/// A value of the user's account (UsrDefinition/Account/pProperty), else pDefault.
		/// </summary>
		public string AccountGetProperty(string pUsrId, string pProperty, string pDefault)
		{
			EntityUser.Users oUsers = new Engine().UsrGetOneUser(pUsrId);
			if (oUsers == null || oUsers.Count == 0 || oUsers[0].UsrDefinition == null)
				return pDefault;
			XmlDocument xmlUsrDefinition = new XmlDocument();
			// Unlike AccountValidateUser, unreadable XML is not caught here, so the exception
			// reaches the caller.
			xmlUsrDefinition.LoadXml(Encoding.Unicode.GetString(oUsers[0].UsrDefinition));
			// The default replaces only a missing element. An element that is present but empty
			// returns "".
			return AccountValue(xmlUsrDefinition, pProperty) ?? pDefault;
		}

		public void AccountLock(string pUsrId)
		{
			// "1" and "0" are the exact strings AccountValidateUser compares Locked against.
			AccountSetLocked(pUsrId, "1");
		}

		public void AccountUnLock(string pUsrId)
		{
			AccountSetLocked(pUsrId, "0");
		}

		private void AccountSetLocked(string pUsrId, string pLocked)
		{
			EntityUser.Users oUsers = new Engine().UsrGetOneUser(pUsrId);
			XmlDocument xmlUsrDefinition = new XmlDocument();
			xmlUsrDefinition.LoadXml(Encoding.Unicode.GetString(oUsers[0].UsrDefinition));
			Engine.SetAccountValue(xmlUsrDefinition, "Locked", pLocked);
			// The document is re-encoded with Encoding.Unicode, matching the decoding used on
			// every read, so later reads see the new Locked value.
			new DataService().USR_US_UpdateDefinition(pUsrId, Encoding.Unicode.GetBytes(xmlUsrDefinition.OuterXml));
		}

		private static string AccountValue(XmlDocument pXmlUsrDefinition, string pName)
		{
			XmlNode xmlValue = pXmlUsrDefinition.SelectSingleNode("/UsrDefinition/Account/" + pName);
			// The value is trimmed, so surrounding whitespace never affects comparisons such as
			// Locked == "1". A missing element yields null rather than an empty string.
			return xmlValue == null ? null : xmlValue.InnerText.Trim();
		}
	}

	/// <summary>
	/// The same component under the ProgID 105 also creates it by.
	/// </summary>
	[ProgId("UsrInterfaceCOM.Account")]
	public class AccountCOM : Account
	{
	}
}
