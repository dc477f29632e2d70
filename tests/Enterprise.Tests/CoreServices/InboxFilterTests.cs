/*
 * Tests how the inbox search builds the SQL filter it passes on, and how it checks the values
 * users type. Most tests call private InboxBL methods through reflection on an InboxBL built by
 * InboxFactory with a chosen language. Single conditions are compared as exact SQL text for each
 * operator, conversion and language, and values a conversion cannot read must raise
 * InvalidParameterException. SQLQueryFilterMakeFromNode is checked for how it groups attributes
 * into subqueries, joins them and restricts them to the process. The public GetInbox and the
 * private ValidaFiltros are checked for which characters a filter value may hold.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.BusinessProcess;
using BusinessLogic.BusinessProcess.Factories;
using BusinessLogic.Common.Exceptions;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>
    /// 009 InboxBL: the SQL filter an inbox search hands to BPI_EN_InboxGet, and the check of
    /// the values users type into it.
    /// </summary>
    public class InboxFilterTests
    {
        /// <summary>
        /// Builds an inbox through the factory and sets its language, which the decimal and date
        /// conversions read: in Spanish "1,5" becomes '1.5', dates are read day-first, and the SQL
        /// date function gets 'ES' instead of 'EN'.
        /// </summary>
        private static InboxBL Inbox(string pszLanguageId)
        {
            InboxBL oInbox = (InboxBL)InboxFactory.Create();
            oInbox.LanguageId = pszLanguageId;
            return oInbox;
        }

        /// <summary>
        /// Invokes a non-public instance method by name, so the tests can reach the filter builders
        /// directly.
        /// </summary>
        private static object Call(InboxBL poInbox, string pszMethod, object[] poArgs)
        {
            try
            {
                return typeof(InboxBL).GetMethod(pszMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(poInbox, poArgs);
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps whatever the target throws in TargetInvocationException, so the
                // inner exception is rethrown for Assert.Throws to see the
                // InvalidParameterException itself.
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Builds one filter row; only the attribute id, value, operator, conversion and guid are
        /// set.
        /// </summary>
        private static InstanceFilterBE Filter(string pszAtrId, string pszValue, InstanceEvalOperatorType peEval, InstanceConvertType peConvert, Guid pGuid)
        {
            return new InstanceFilterBE { AttributeId = pszAtrId, AttributeValue = pszValue, EvalType = peEval, ConvertType = peConvert, guid = pGuid };
        }

        /// <summary>
        /// Expected strings are matched exactly, including the edge spaces and the double space
        /// before LIKE and IN, so any spacing change in the builder fails these cases. Traces:
        /// quotes in a value are doubled; Like wraps the value in %, LikeRight adds a trailing %,
        /// LikeLeft a leading one; In quotes bare tokens ('x') and keeps numbers and quoted tokens;
        /// Numeric under LikeRight gives LIKE with no wildcard; Decimal under LikeLeft falls back
        /// to =; Spanish 03/04/2020 becomes 2020-04-03 in ISO style 126.
        /// </summary>
        [Theory]
        [InlineData("English", "abc", InstanceEvalOperatorType.Equal, InstanceConvertType.String, " AtrValue = 'abc' ")]
        [InlineData("English", "O'Brien", InstanceEvalOperatorType.Unlike, InstanceConvertType.String, " AtrValue <> 'O''Brien' ")]
        [InlineData("English", "abc", InstanceEvalOperatorType.Like, InstanceConvertType.String, " AtrValue  LIKE '%abc%'")]
        [InlineData("English", "abc", InstanceEvalOperatorType.LikeRight, InstanceConvertType.String, " AtrValue  LIKE 'abc%'")]
        [InlineData("English", "abc", InstanceEvalOperatorType.LikeLeft, InstanceConvertType.String, " AtrValue  LIKE '%abc'")]
        [InlineData("English", "1, 'a''b', x", InstanceEvalOperatorType.In, InstanceConvertType.String, " AtrValue  IN (1, 'a''b', 'x')")]
        [InlineData("English", "1.5", InstanceEvalOperatorType.Major, InstanceConvertType.Numeric, " dbo.fnConvertDecimal(AtrValue) > CONVERT(DECIMAL(19,5), '1.5') ")]
        [InlineData("English", "20", InstanceEvalOperatorType.LikeRight, InstanceConvertType.Numeric, " AtrValue LIKE '20'")]
        [InlineData("Spanish", "1,5", InstanceEvalOperatorType.LessOrEqual, InstanceConvertType.Decimal, " dbo.fnConvertDecimal(AtrValue) <= CONVERT(DECIMAL(19,5), '1.5') ")]
        [InlineData("Spanish", "1,5", InstanceEvalOperatorType.LikeLeft, InstanceConvertType.Decimal, " dbo.fnConvertDecimal(AtrValue) = CONVERT(DECIMAL(19,5), '1.5') ")]
        [InlineData("English", "2020-03-04 10:20:30", InstanceEvalOperatorType.HigherOrEqual, InstanceConvertType.DateTime, " dbo.fnConvertDatetime(AtrValue, 'EN') >= CONVERT(DATETIME, '2020-03-04T10:20:30.000', 126) ")]
        [InlineData("Spanish", "03/04/2020", InstanceEvalOperatorType.Minor, InstanceConvertType.DateTime, " dbo.fnConvertDatetime(AtrValue, 'ES') < CONVERT(DATETIME, '2020-04-03T00:00:00.000', 126) ")]
        public void Attribute_condition_follows_operator_conversion_and_language(string pszLanguage, string pszValue, InstanceEvalOperatorType peEval, InstanceConvertType peConvert, string pszExpected)
        {
            // The private method takes the raw value, the operator and the conversion, and returns
            // the condition text.
            object oResult = Call(Inbox(pszLanguage), "SQLQuerySingleAttributeMakeEvalCondition", new object[] { pszValue, peEval, peConvert });

            Assert.Equal(pszExpected, oResult);
        }

        /// <summary>
        /// Each value fails its own conversion: "abc" and "-3" as Numeric, a non-date as DateTime,
        /// and under In an empty list element ("a,,b") or an unclosed quote ("'abc").
        /// </summary>
        [Theory]
        [InlineData("abc", InstanceEvalOperatorType.Equal, InstanceConvertType.Numeric)]
        [InlineData("-3", InstanceEvalOperatorType.Equal, InstanceConvertType.Numeric)]
        [InlineData("not a date", InstanceEvalOperatorType.Equal, InstanceConvertType.DateTime)]
        [InlineData("a,,b", InstanceEvalOperatorType.In, InstanceConvertType.String)]
        [InlineData("'abc", InstanceEvalOperatorType.In, InstanceConvertType.String)]
        public void Attribute_condition_rejects_values_its_conversion_cannot_read(string pszValue, InstanceEvalOperatorType peEval, InstanceConvertType peConvert)
        {
            Assert.Throws<InvalidParameterException>(() =>
                Call(Inbox("English"), "SQLQuerySingleAttributeMakeEvalCondition", new object[] { pszValue, peEval, peConvert }));
        }

        [Fact]
        public void Filters_of_one_attribute_share_a_subquery_and_attributes_are_joined_by_instance()
        {
            Guid g1 = new Guid("00000000-0000-0000-0000-000000000001");
            Guid g2 = new Guid("00000000-0000-0000-0000-000000000002");
            var oFilters = new List<InstanceFilterBE>
            {
                Filter("Monto", "100", InstanceEvalOperatorType.Major, InstanceConvertType.Numeric, g1),
                Filter("Estado", "Abierto", InstanceEvalOperatorType.Equal, InstanceConvertType.String, g1),
                Filter("Estado", "Pendiente", InstanceEvalOperatorType.Equal, InstanceConvertType.String, g2),
            };
            // Arguments are the filter list, process id 7, a flag the method writes back and the
            // advanced filters (none here).
            object[] oArgs = { oFilters, 7, false, null };

            string szSql = (string)Call(Inbox("English"), "SQLQueryFilterMakeFromNode", oArgs);

            // Reflection copies a by-ref argument back into the array, so the flag is read from
            // oArgs[2]; it comes back true when filters were applied.
            Assert.True((bool)oArgs[2]);
            Assert.StartsWith("Select Table1.* FROM", szSql);
            // Both Estado values are ORed inside one subquery (Table1) although Monto comes first
            // in the list; each subquery is then ANDed with PngId=7.
            Assert.Contains("WHERE (((AtrId='Estado' AND  AtrValue = 'Abierto' )) OR ((AtrId='Estado' AND  AtrValue = 'Pendiente' ))) AND (PngId=7)) AS Table1", szSql);
            Assert.Contains("(AtrId='Monto' AND  dbo.fnConvertDecimal(AtrValue) > CONVERT(DECIMAL(19,5), '100') ) AND (PngId=7)) AS Table2", szSql);
            // Subqueries are joined on pnginsid, so an instance qualifies only if it meets the
            // condition of every attribute.
            Assert.Contains("Table1.pnginsid = Table2.pnginsid", szSql);
        }

        [Fact]
        public void Advanced_filters_are_all_restricted_to_the_process()
        {
            // Advanced filters set only an attribute and a value; each becomes a LIKE '%value%'
            // test.
            var oAdvanced = new List<InstanceFilterBE> { new InstanceFilterBE { AttributeId = "Cliente", AttributeValue = "Ana" }, new InstanceFilterBE { AttributeId = "Zona", AttributeValue = "Norte" } };
            object[] oArgs = { null, 7, false, oAdvanced };

            string szSql = (string)Call(Inbox("English"), "SQLQueryFilterMakeFromNode", oArgs);

            // The advanced tests are ORed together and the whole group is ANDed once with PngId =
            // 7.
            Assert.Contains("WHERE ( (AtrId = 'Cliente' AND AtrValue LIKE '%Ana%') OR (AtrId = 'Zona' AND AtrValue LIKE '%Norte%')) AND (PngId = 7)) AS Table1", szSql);
        }

        [Fact]
        public void Without_filters_every_instance_of_the_process_qualifies()
        {
            // The flag goes in true and must come back false when the filter list is empty.
            object[] oArgs = { new List<InstanceFilterBE>(), 7, true, null };

            string szSql = (string)Call(Inbox("English"), "SQLQueryFilterMakeFromNode", oArgs);

            Assert.False((bool)oArgs[2]);
            // With nothing to filter, the query is only the distinct instances of process 7; the
            // string is matched exactly, double spaces included.
            Assert.Equal("SELECT Distinct pnginsid From BprInstAttributes WITH(NOLOCK)  WHERE PngId =  7 ", szSql);
        }

        [Theory]
        [InlineData("x' OR '1'='1")]
        [InlineData("abc--")]
        [InlineData("abc %27")]
        [InlineData("#1")]
        [InlineData("a = b;")]
        public void Inbox_search_refuses_filter_values_that_could_break_out_of_the_sql(string pszValue)
        {
            var oFilters = new List<InstanceFilterBE> { Filter("Estado", pszValue, InstanceEvalOperatorType.Equal, InstanceConvertType.String, Guid.NewGuid()) };

            // The arguments other than the filter list are placeholders, and the connection string
            // names no reachable server, so the expected exception has to come from the filter
            // check.
            var ex = Assert.Throws<InvalidParameterException>(() => Inbox("English").GetInbox(1, 1, "ORG", "UO", "PRF", "USR", 1, 1, "", oFilters, false,
                10, 0, 0, "", 0, false, null, null, BPModeSearchBE.VistaFiltro, 0, "Data Source=unused"));
            // The description text is compared too, not just the exception type.
            Assert.Equal("The filter holds characters that are not allowed.", ex.Description);
        }

        /// <summary>
        /// A name with an accented letter, a comma, a single hyphen and an equals sign must all
        /// pass.
        /// </summary>
        [Theory]
        [InlineData("Juan Pérez")]
        [InlineData("100,50")]
        [InlineData("a-b")]
        [InlineData("x=1")]
        public void Plain_filter_values_pass_the_check(string pszValue)
        {
            var oFilters = new List<InstanceFilterBE> { Filter("Estado", pszValue, InstanceEvalOperatorType.Equal, InstanceConvertType.String, Guid.NewGuid()) };

            // Passes if the check throws nothing; its first argument is null.
            Call(Inbox("English"), "ValidaFiltros", new object[] { null, oFilters });
        }
    }
}
