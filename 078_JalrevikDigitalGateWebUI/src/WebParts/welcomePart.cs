using System;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
	/// <summary>
	/// Welcome part of the service home pages: the framed header with the logo the page sets
	/// (HeaderImage) and its local header text.
	/// </summary>
	public class welcomePart : webPartBase
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			if (HeaderVisible)
			{
				HeaderText = this.GetLocalResourceObject("zHeaderText").ToString();
			}
		}
	}
}
