/*
 * Checks helper rules directly, without a document or a service: the Code39 table, slash
 * replacement in draw numbers, the private folder containment check reached by reflection, and the
 * null-first property comparer. Each test builds only what its method needs, so the helper types
 * run without their normal setup.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace Revit.Archive.Tests
{
    /// <summary>Rules that need neither the Revit stand-in nor a server.</summary>
    public class RuleTests
    {
        [Fact]
        public void Code39TableCoversDigitsLettersAndGuardAndRejectsOthers()
        {
            Assert.Equal("001100100", RevitHelper.ConvertCode39("0"));
            Assert.Equal("010100100", RevitHelper.ConvertCode39("9"));
            Assert.Equal("100010010", RevitHelper.ConvertCode39("A"));
            Assert.Equal("011001000", RevitHelper.ConvertCode39("Z"));
            Assert.Equal("000111000", RevitHelper.ConvertCode39("-"));
            Assert.Equal("001101000", RevitHelper.ConvertCode39("*"));
            // Only the listed single characters map to a pattern. Lower case and strings longer
            // than one character both give the text "error" instead of an exception.
            Assert.Equal("error", RevitHelper.ConvertCode39("a"));
            Assert.Equal("error", RevitHelper.ConvertCode39("AB"));
        }

        [Fact]
        public void ChangeDrawNumReplacesEverySlash()
        {
            // GetUninitializedObject makes an instance without running any constructor; this works
            // because ChangeDrawNum reads no field that a constructor would set.
            FTPHepler helper = (FTPHepler)FormatterServices.GetUninitializedObject(typeof(FTPHepler));
            Assert.Equal("A-12", helper.ChangeDrawNum("A/12"));
            Assert.Equal("A12", helper.ChangeDrawNum("A12"));
        }

        [Fact]
        public void IsInFolderRejectsClimbingOutAndSiblingPrefixes()
        {
            MethodInfo isInFolder = typeof(FTPHepler).GetMethod("IsInFolder", BindingFlags.NonPublic | BindingFlags.Static);
            string folder = Path.Combine(Path.GetTempPath(), "Out");
            Assert.True((bool)isInFolder.Invoke(null, new object[] { folder, Path.Combine(folder, "a.plt") }));
            // Path.Combine keeps the "..", so the check has to resolve the path, and climbing out
            // of the folder must be rejected.
            Assert.False((bool)isInFolder.Invoke(null, new object[] { folder, Path.Combine(folder, "../a.plt") }));
            // "OutX" begins with the same characters as "Out" but is a sibling folder, so a plain
            // string prefix is not enough to accept a path.
            Assert.False((bool)isInFolder.Invoke(null, new object[] { folder, folder + "X/a.plt" }));
        }

        class Row
        {
            public string Name { get; set; }
        }

        [Fact]
        public void ComparerPutsNullsFirstAndFollowsDirection()
        {
            PropertyDescriptor name = TypeDescriptor.GetProperties(typeof(Row))["Name"];
            ObjectPropertyCompare<Row> up = new ObjectPropertyCompare<Row>(name, ListSortDirection.Ascending);
            ObjectPropertyCompare<Row> down = new ObjectPropertyCompare<Row>(name, ListSortDirection.Descending);
            Row a = new Row { Name = "a" }, b = new Row { Name = "b" }, none = new Row();
            Assert.True(up.Compare(a, b) < 0);
            Assert.True(down.Compare(a, b) > 0);
            // A null item or a null Name sorts first even in descending order. Direction flips
            // only comparisons between two non-null names, and two null names compare equal.
            Assert.Equal(-1, down.Compare(null, a));
            Assert.Equal(-1, down.Compare(none, a));
            Assert.Equal(1, down.Compare(a, none));
            Assert.Equal(0, up.Compare(none, new Row()));
        }
    }
}
