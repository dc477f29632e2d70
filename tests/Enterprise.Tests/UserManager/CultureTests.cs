/*
 * Checks how user-manager pages pick and apply a culture. Each probe page runs through the shared
 * PageHost's Runner and leaves a Result string that the test compares. CultureChoicePage reports
 * the culture and UI culture set once InitializeCulture has run on the Lng value inside
 * XMLQueryString. TranslatedPage builds four controls with English texts; CultureHelper then
 * translates them from a language file the test writes first, and can regenerate that file from
 * the page before translating. GetPageName is also tested directly, since it turns an address into
 * the page part of the file name.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>A user-manager page (075 ObneDex) that reports the culture it chose.</summary>
    public class CultureChoicePage : ObneDex, IProbePage
    {
        /// <summary>
        /// The current culture and UI culture names joined by '|', e.g. "es-AR|es-AR".
        /// </summary>
        public string Result { get; private set; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The compiled .aspx class calls it here.
            InitializeCulture();
        }

        protected override void OnLoad(EventArgs e)
        {
            // ObneDex.OnLoad's session check is not part of the culture choice.
            Result = CultureInfo.CurrentCulture.Name + "|" + CultureInfo.CurrentUICulture.Name;
        }
    }

    /// <summary>A page translated by 070 from its language file.</summary>
    public class TranslatedPage : Page, IProbePage
    {
        private Label lblTitle, lblOther;
        private Button btnOk;
        private HtmlGenericControl spanInfo;

        public string Result { get; private set; }

        /// <summary>
        /// The controls are built in code instead of markup: a form holding two labels, a button
        /// and a span, whose IDs are the ones the language file uses.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            HtmlForm oForm = new HtmlForm { ID = "form1" };
            Controls.Add(oForm);
            oForm.Controls.Add(lblTitle = new Label { ID = "lblTitle", Text = "Users" });
            // The language file gives this label a ClientID that does not match its own, so it
            // stays "Other" in every case; a Dynamic entry needs both the ID and the ClientID to
            // match.
            oForm.Controls.Add(lblOther = new Label { ID = "lblOther", Text = "Other" });
            oForm.Controls.Add(btnOk = new Button { ID = "btnOk", Text = "OK" });
            oForm.Controls.Add(spanInfo = new HtmlGenericControl("span") { ID = "spanInfo", InnerHtml = "Info" });
        }

        protected override void OnLoad(EventArgs e)
        {
            // The culture value has to name a Cultures member exactly; Enum.Parse throws on
            // anything else.
            Cultures eCulture = (Cultures)Enum.Parse(typeof(Cultures), Request.QueryString["culture"]);
            // When generate is present the file is rewritten from the page before translating, so
            // the Dynamic texts become the page's own English ones while the Controls and Customs
            // entries remain.
            if (Request.QueryString["generate"] != null)
                CultureHelper.GenerateCutureFiles(eCulture, this);
            CultureHelper.TranslatePage(eCulture, this);
            // Seven fields: the four texts, the title's tooltip, then the two custom strings. An
            // entry that is missing comes back empty, so msgNone always leaves the last field
            // blank.
            Result = string.Join("|", lblTitle.Text, lblOther.Text, btnOk.Text, spanInfo.InnerHtml, lblTitle.ToolTip,
                CultureHelper.GetCustomString(eCulture, "msgHello", this), CultureHelper.GetCustomString(eCulture, "msgNone", this));
        }
    }

    [Collection("Pages")]
    public class CultureTests
    {
        /// <summary>
        /// The host shared by the Pages collection; it runs the pages and writes the language
        /// files.
        /// </summary>
        private readonly PageHost m_oHost;

        public CultureTests(PageHost poHost)
        {
            m_oHost = poHost;
        }

        /// <summary>075: the culture comes from the Lng parameter, English unless exactly "Spanish".</summary>
        [Theory]
        [InlineData("Lng=Spanish", "es-AR")]
        [InlineData("Lng=English", "en-US")]
        [InlineData("Lng=spanish", "en-US")]
        [InlineData("UId=admin", "en-US")]
        public void PageCultureFollowsTheLngParameter(string pszParams, string pszCulture)
        {
            // Lng is passed URL-encoded inside XMLQueryString. "Lng=Spanish" gives "es-AR|es-AR",
            // while "spanish" in lower case and a missing Lng both fall back to "en-US".
            string szResult = m_oHost.Runner.Run(typeof(CultureChoicePage), "Users.aspx",
                "XMLQueryString=" + HttpUtility.UrlEncode(pszParams));

            Assert.Equal(pszCulture + "|" + pszCulture, szResult);
        }

        /// <summary>
        /// 070: the culture picks App_Data/Languages/&lt;page&gt;.&lt;Culture&gt;.xml; Dynamic entries
        /// translate controls matched by ID and ClientID, Controls entries set properties,
        /// Customs hold the page's strings; without a file the page keeps its own texts.
        /// </summary>
        [Theory]
        [InlineData("Spanish", "Usuarios|Other|Aceptar|<b>Información</b>|Lista de usuarios|Hola|")]
        [InlineData("Portugese", "Users|Other|OK|Info|||")]
        // generated again from the page: Dynamic takes the page's texts, Controls and Customs stay
        [InlineData("Spanish&generate=1", "Users|Other|OK|Info|Lista de usuarios|Hola|")]
        public void PageIsTranslatedFromTheFileOfItsCulture(string pszCulture, string pszExpected)
        {
            // The file is named with the lower-case page name while the page runs as "Roles.aspx";
            // the Spanish case passing shows that the lookup ignores the difference in case.
            m_oHost.WriteLanguageFile("roles.aspx.Spanish.xml",
                "<Culture page='roles.aspx' lang='Spanish'><Dynamic>" +
                "<lblTitle ClientID='lblTitle'><![CDATA[Usuarios]]></lblTitle>" +
                "<lblOther ClientID='ctl00_lblOther'><![CDATA[Otro]]></lblOther>" +
                "<btnOk ClientID='btnOk'><![CDATA[Aceptar]]></btnOk>" +
                "<spanInfo ClientID='spanInfo'><![CDATA[<b>Información</b>]]></spanInfo>" +
                "</Dynamic><Controls><Control Name='lblTitle'><Property Id='0' Name='ToolTip'>Lista de usuarios</Property></Control></Controls>" +
                "<Customs><String Id='msgHello'>Hola</String></Customs></Culture>");

            Assert.Equal(pszExpected, m_oHost.Runner.Run(typeof(TranslatedPage), "Roles.aspx", "culture=" + pszCulture));
        }

        [Theory]
        [InlineData("/Users.aspx", "users.aspx")]
        [InlineData("/app//Forms/Orders.aspx", "orders.aspx")]
        [InlineData("/app/", "")]
        public void PageNameIsTheLastSegmentInLowerCase(string pszUrl, string pszName)
        {
            // The part after the last '/' in lower case, so "/app/" ends in '/' and gives an empty
            // name, and a doubled slash earlier in the path has no effect.
            Assert.Equal(pszName, CultureHelper.GetPageName(pszUrl));
        }
    }
}
