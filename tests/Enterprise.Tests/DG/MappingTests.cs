/*
 * Checks MapperHelper copying between objects and from DataRows, and MemoryCacher keeping each
 * user's entries apart. It uses the two small classes below, whose Status properties differ in
 * type (int against long).
 */
using System;
using System.Data;
using Jalrevik.DG.Controllers;
using Jalrevik.DG.Helpers;
using Xunit;

namespace Enterprise.Tests.DG
{
    /// <summary>076: MapperHelper copies between objects and from data rows; MemoryCacher keeps each user's values apart.</summary>
    public class MappingTests
    {
        public class Source
        {
            public string UsrId { get; set; }
            public int Status { get; set; }
            public string GUID { get; set; }
        }

        /// <summary>
        /// Count and Due have no counterpart in Source; Status is long here against Source's int.
        /// </summary>
        public class Dest
        {
            public string UsrId { get; set; }
            public long Status { get; set; }
            public int? Count { get; set; }
            public DateTime Due { get; set; }
            public string Extra { get; set; }
        }

        [Fact]
        public void ObjectsCopyOnlyPropertiesOfTheSameNameAndType()
        {
            Dest dest = MapperHelper<Source, Dest>.CreateMappedObject(new Source { UsrId = "jperez", Status = 3, GUID = "g" });

            Assert.Equal("jperez", dest.UsrId);
            // Status is int in Source and long here, so it is not copied and stays 0; GUID has no
            // counterpart in Dest.
            Assert.Equal(0L, dest.Status);
        }

        [Fact]
        public void RowsFillPropertiesByColumnConvertingAndSkippingNulls()
        {
            var table = new DataTable();
            table.Columns.Add("UsrId", typeof(string));
            table.Columns.Add("Status", typeof(int));
            table.Columns.Add("Count", typeof(decimal));
            table.Columns.Add("Extra", typeof(string));
            table.Columns.Add("Unknown", typeof(string));
            // The row holds Status as int, Count as decimal, a null Extra, and an Unknown column
            // that matches no property.
            DataRow row = table.Rows.Add("jperez", 2, 7m, DBNull.Value, "x");

            var dest = new Dest { Extra = "kept" };
            MapperHelper<Source, Dest>.CopyMatchingColumns(row, dest);

            Assert.Equal("jperez", dest.UsrId);
            // Unlike object copying, row copying converts types: int 2 becomes long 2 and decimal
            // 7 becomes int? 7; the DBNull leaves "kept" in place, and Unknown is ignored.
            Assert.Equal(2L, dest.Status);
            Assert.Equal(7, dest.Count);
            Assert.Equal("kept", dest.Extra);
        }

        [Fact]
        public void RemovingAUsersCacheLeavesOtherUsersValues()
        {
            // Both users store under the same key; MemoryCacher is static, so its entries outlive
            // the test.
            MemoryCacher.SetValue("TreeView_1", "a", DateTime.Now.AddMinutes(20), "jperez");
            MemoryCacher.SetValue("TreeView_1", "b", DateTime.Now.AddMinutes(20), "mlopez");

            MemoryCacher.Remove("jperez");

            Assert.Null(MemoryCacher.GetValue("TreeView_1", "jperez"));
            Assert.Equal("b", MemoryCacher.GetValue("TreeView_1", "mlopez"));
        }
    }
}
