/*
 * Checks how the filter builders turn appended column/value terms into a WHERE clause, either as
 * literal text from ToString or as a parameterized expression with its parameter list. A value
 * with * becomes a LIKE pattern, null becomes IS NULL, and any other value is compared for
 * equality. Column names come out as the database names, and case-insensitive builders wrap both
 * sides in UPPER.
 */
using System.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using Xunit;

namespace Enterprise.Tests.BPEngine
{
    /// <summary>
    /// 052 filter builders: the WHERE text of the providers' Find/GetPaged, and the parameterized
    /// form 051 hands to BprInstAttributesProvider.Find.
    /// </summary>
    public class FilterBuilderTests
    {
        /// <summary>
        /// * maps to %, a value that already holds % is used as a LIKE pattern unchanged, a single
        /// quote is doubled, and null takes no value at all.
        /// </summary>
        [Theory]
        [InlineData("5", "PngInsId = '5'")]
        [InlineData("Mon*", "PngInsId LIKE 'Mon%'")]
        [InlineData("%to", "PngInsId LIKE '%to'")]
        [InlineData("O'Brien", "PngInsId = 'O''Brien'")]
        [InlineData(null, "PngInsId IS NULL")]
        public void A_term_is_equality_like_or_null_by_value(string value, string expected)
        {
            BprInstAttributesFilterBuilder f = new BprInstAttributesFilterBuilder();
            f.Append(BprInstAttributesColumn.PngInsId, value);
            Assert.Equal(expected, f.ToString());
        }

        [Theory]
        [InlineData(true, "bis_guid = 'a' AND bis_state = '1'")]
        [InlineData(false, "bis_guid = 'a' OR bis_state = '1'")]
        public void Terms_are_joined_by_the_junction_on_the_database_column_names(bool useAnd, string expected)
        {
            // useAnd chooses AND or OR; the columns come out under their database names, so
            // BisGuid becomes bis_guid.
            BpeInsStateFilterBuilder f = new BpeInsStateFilterBuilder(false, useAnd);
            f.Append(BpeInsStateColumn.BisGuid, "a");
            f.Append(BpeInsStateColumn.BisState, "1");
            Assert.Equal(expected, f.ToString());
        }

        [Fact]
        public void Ignoring_case_compares_upper_case_on_both_sides()
        {
            BprInstAttributesFilterBuilder f = new BprInstAttributesFilterBuilder(true);
            f.Append(BprInstAttributesColumn.AtrId, "mon*");
            // Both sides are wrapped in UPPER, and * is still turned into %.
            Assert.Equal("UPPER(AtrId) LIKE UPPER('mon%')", f.ToString());
        }

        [Fact]
        public void Parameterized_terms_name_parameters_in_order_with_the_column_type()
        {
            // As 051 Attributes.SetAtrValues / Instances build it.
            BprInstAttributesParameterBuilder p = new BprInstAttributesParameterBuilder();
            p.Append(BprInstAttributesColumn.PngInsId, "15");
            p.Append(BprInstAttributesColumn.AtrId, "Cuit");

            SqlFilterParameterCollection parameters = p.GetParameters();
            // Parameters are named @Param0, @Param1 and so on, in the order the terms were
            // appended.
            Assert.Equal("PngInsId = @Param0 AND AtrId = @Param1", parameters.FilterExpression);
            Assert.Equal("@Param0", parameters[0].Name);
            // PngInsId is an Int32 column, so "15" is converted to 15; AtrId stays a string.
            Assert.Equal(DbType.Int32, parameters[0].DbType);
            Assert.Equal(15, parameters[0].GetValue());
            Assert.Equal("Cuit", parameters[1].GetValue());
        }

        [Fact]
        public void A_parameterized_wildcard_stays_text_and_null_takes_no_parameter()
        {
            BprInstAttributesParameterBuilder p = new BprInstAttributesParameterBuilder();
            p.Append(BprInstAttributesColumn.PngInsId, "1*");
            p.Append(BprInstAttributesColumn.UsrId, null);

            SqlFilterParameterCollection parameters = p.GetParameters();
            // "1*" gives LIKE with the string "1%" even on an Int32 column, and the null term adds
            // text but no parameter, so only one parameter exists.
            Assert.Equal("PngInsId LIKE @Param0 AND UsrId IS NULL", parameters.FilterExpression);
            Assert.Single(parameters);
            Assert.Equal("1%", parameters[0].GetValue());
        }
    }
}
