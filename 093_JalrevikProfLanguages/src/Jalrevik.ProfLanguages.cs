/*
 * Rewrites and reads the Languages section of a stored profile definition. The definition is kept
 * as Unicode-encoded XML bytes and is fetched and saved through the ProfInterface engine.
 * SetLenguages loads the definition, empties its Languages node, appends one Language element per
 * assigned value with CDATA Description and Default children, and writes the bytes back. The two
 * read methods parse a fresh copy of the definition on every call, and no state is kept between
 * calls.
 */
using System;
using System.Xml;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using Jalrevik.ProfInterface;
using System.Runtime.InteropServices;

namespace Jalrevik.ProfLanguages
{

    [ProgId("ProfLanguages.Engine")]
    public class Engine
    {
		#region "Methods"

		#region "Methods -> Public"
		/// <summary>
		/// Only the entry equal to pProfIdDefault gets Default "1", except that a single entry is
		/// always default: ["es","en"] with "en" gives es=0 and en=1, while ["es"] with "en" gives
		/// es=1. An empty array leaves Languages empty.
		/// </summary>
		public void SetLenguages(string pProfId, string[] pLanguagesAssigned, string pProfIdDefault)
		{
			JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles fProfile=null;
			Jalrevik.ProfInterface.Engine fProfileEngine=null; 
			XmlDocument fXmlDoc = null;
			
			try
			{
				fProfile = new JALREVIK.BPMSuite.Common.Entities.UserManagerProfile.Profiles();
				fProfileEngine=new Jalrevik.ProfInterface.Engine();
				// Index 0 assumes GetOne returned at least one profile; the object created above
				// is replaced here.
				fProfile = fProfileEngine.GetOne(pProfId.Trim());
				fXmlDoc=new XmlDocument();
				fXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(fProfile[0].ProfDefinition)); 
				
				// Clears the old Language children before rebuilding; a definition without this
				// node makes this call fail, and that failure is handled by the catch below.
				fXmlDoc.SelectSingleNode("ProfDefinition/Languages").RemoveAll();
				string vDefaultVal = "";

				foreach(String vValue in pLanguagesAssigned)
				{
                    if (vValue == pProfIdDefault) { vDefaultVal = "1"; }
                    else { vDefaultVal = "0"; }
                    if(pLanguagesAssigned.Length==1) { vDefaultVal="1"; }

                    AddNodeLanguage(ref fXmlDoc, vValue.ToString(), vDefaultVal);
				}

				// Must use the same Unicode encoding as the decode above, or later reads will
				// misparse the bytes.
				fProfile[0].ProfDefinition = System.Text.Encoding.Unicode.GetBytes(fXmlDoc.OuterXml);
				fProfileEngine.UpdateDefinition(fProfile);
				
			}
			catch (Exception ex)
			{
				// Logs the original exception first, then wraps its full text in a new exception
				// for the caller.
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problems when try to update the Languages of one Profile. Please check the connection with the server\n\rDetail: " + ex.ToString());
			}
			finally
			{
				fProfile = null;
				fProfileEngine=null; 
				fXmlDoc = null;
			}
		} 

		/// <summary>
		/// The profile's languages (its definition's ProfDefinition/Languages node).
		/// </summary>
		public MSXML2.IXMLDOMNode LngGetAllByProfId(string pProfId)
		{
			return new MSXML2.XMLDOMNode(GetDefinition(pProfId).SelectSingleNode("ProfDefinition/Languages"));
		}

		/// <summary>
		/// The profile's default language (the Language marked Default), empty when none is.
		/// </summary>
		public string LngDefaultGetByProf(string pProfId)
		{
			// normalize-space lets a Default value with surrounding whitespace still match; if
			// several Languages are marked, the first one wins.
			XmlNode fNode = GetDefinition(pProfId).SelectSingleNode("ProfDefinition/Languages/Language[normalize-space(Default)='1']/Description");
			return fNode == null ? string.Empty : fNode.InnerText.Trim();
		}
		#endregion

		#region "Methods -> Private"
		private XmlDocument GetDefinition(string pProfId)
		{
			XmlDocument fXmlDoc = new XmlDocument();
			fXmlDoc.LoadXml(System.Text.Encoding.Unicode.GetString(new Jalrevik.ProfInterface.Engine().GetOne(pProfId.Trim())[0].ProfDefinition));
			return fXmlDoc;
		}

		/// <summary>
		/// Add a new node Language
		/// </summary>
		private void AddNodeLanguage(ref XmlDocument pXmlDoc, string pValueNodeDesc, string pValueNodeDef)
		{
			XmlNode fNode= pXmlDoc.CreateNode(XmlNodeType.Element, "Language", null);
			AddNodeElement(ref fNode, "Description", pValueNodeDesc);
			AddNodeElement(ref fNode, "Default", pValueNodeDef);
			pXmlDoc.SelectSingleNode("ProfDefinition/Languages").AppendChild(fNode);
		}
		/// <summary>
		/// Add a new node Element
		/// </summary>
		private void AddNodeElement(ref XmlNode pXmlNode, string pNameNode, string pValueNode)
		{
			// Creating through OwnerDocument keeps the child in the parent's document, which
			// AppendChild requires.
			XmlNode fNode= pXmlNode.OwnerDocument.CreateElement(pNameNode);			
			AddNodeCDATA(ref fNode, pValueNode);
			pXmlNode.AppendChild(fNode);
		}
		/// <summary>
		/// Add a new node CDATA
		/// </summary>
		private void AddNodeCDATA(ref XmlNode pXmlNode, string pValueNode)
		{
			XmlCDataSection fNode= pXmlNode.OwnerDocument.CreateCDataSection(pValueNode);
			pXmlNode.AppendChild(fNode);
		}
		#endregion

		#endregion
    }
}
