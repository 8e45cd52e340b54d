/*
 * Checks visual-parameter groups: their round trip through a bit archive, copying, comparison and
 * hashing, condition operator tables, and the mixer that derives a parent's formatting from its
 * children or merges a template into a tree. Small helpers build the trees: node wraps one
 * formatting group, and parentOf appends children in the given order. TestCondition is the
 * smallest concrete condition, and Metadata marks the groups it resets. The mixing tests pass a
 * defaults array with one slot per child, and the mixer checks its length against the child count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Market.Service.VisualParametersContract;
using QUAREVIA.Market.Service.VisualParametersContract.BasicFormatting;
using QUAREVIA.Market.Service.VisualParametersContract.Histogram;
using QUAREVIA.Market.Service.VisualParametersContract.Matcher;
using Xunit;

namespace QUAREVIA.Tests
{
    /// <summary>
    /// Part 006: visual-parameter groups, and the bit archive they are kept in.
    /// </summary>
    public class VisualParametersTests
    {
        #region Helpers

        /// <summary>
        /// Smallest concrete ConditionBase: equality defers to the base comparison and is false for
        /// any other group type, and Clone goes through Copy.
        /// </summary>
        private sealed class TestCondition : ConditionBase
        {
            public override bool Equals(VisualParametersGroupBase other)
            {
                return other is TestCondition condition && Equals(this, condition);
            }

            public override object Clone()
            {
                return Copy(this);
            }
        }

        /// <summary>
        /// Acts as its own basic-formatting metadata, so a group the mixer resets through metadata
        /// can be recognised by its FontFamily becoming metadata.
        /// </summary>
        private sealed class Metadata : IMetadataProvider, IVisualParametersGroupMetadata<BasicFormattingGroup, BasicFormattingGroupParameters>
        {
            public IVisualParametersGroupMetadata<BasicFormattingGroup, BasicFormattingGroupParameters> BasicFormattingMetadata
            {
                get { return this; }
            }

            public void Reset(BasicFormattingGroup data)
            {
                data.FontFamily = "metadata";
            }
        }

        private static VisualParameters node(BasicFormattingGroup formatting)
        {
            return new VisualParameters { BasicFormatting = formatting };
        }

        /// <summary>
        /// Children keep argument order, which matters because the mixing tests line them up with
        /// the defaults array by position.
        /// </summary>
        private static VisualParameters parentOf(params VisualParameters[] children)
        {
            var parent = new VisualParameters();
            foreach (var child in children)
            {
                parent.Children.Add(child);
            }
            return parent;
        }

        #endregion

        [Fact]
        public void GroupSurvivesItsArchiveAndOlderOrUnknownVersions()
        {
            // The group is visible for ForeColor only, and FontSize is then flagged unknown, so
            // the archive must carry the visible set, the unknown flags and a null ActiveState as
            // well as the values.
            var group = new BasicFormattingGroup(BasicFormattingGroupParameters.ForeColor) { ForeColor = Color.Red, BackColor = Color.Blue, IsBackColorUsed = true, FontFamily = "Arial", FontSize = 9.5f, FontStyle = FontStyle.Bold, ContentAlignment = ContentAlignment.TopRight, IsInitialized = true, ActiveState = null };
            group.SetValueKnownState(BasicFormattingGroupParameters.FontSize, false);
            var writer = new BitWriter();
            group.Serialize(writer);
            var read = new BasicFormattingGroup();

            read.Deserialize(new BitReader(writer.Bytes));

            Assert.Equal(group, read);
            // Colours are compared by ARGB because Color equality also considers whether a colour
            // is a named one.
            Assert.Equal(Color.Red.ToArgb(), read.ForeColor.ToArgb());
            // The unknown flag does not discard the value: 9.5 is still read back.
            Assert.Equal(9.5f, read.FontSize);
            Assert.Null(read.ActiveState);
            Assert.False(read.IsValueKnown(BasicFormattingGroupParameters.FontSize));
            Assert.Equal(BasicFormattingGroupParameters.ForeColor, read.VisibleElements);

            // Hand-built archive with leading byte 0, two plain bools and a trailing zero byte;
            // reading it sets both IsInitialized and ActiveState to true, so this layout stores
            // ActiveState as a plain bool.
            var version0 = new BitWriter();
            version0.WriteByte(0);
            version0.WriteBool(true);
            version0.WriteBool(true);
            version0.WriteByte(0);
            var condition = new TestCondition();
            condition.Deserialize(new BitReader(version0.Bytes));
            Assert.True(condition.IsInitialized);
            Assert.True(condition.ActiveState);

            // A leading byte of 2 is not accepted and throws InvalidOperationException; a null
            // reader throws ArgumentNullException.
            Assert.Throws<InvalidOperationException>(() => new TestCondition().Deserialize(new BitReader(new byte[] { 2, 0 })));
            Assert.Throws<ArgumentNullException>(() => group.Deserialize(null));
        }

        [Fact]
        public void GroupsAreCopiedComparedAndHashedByTheirArchive()
        {
            var group = new BasicFormattingGroup { FontFamily = "Arial", IsInitialized = true };
            var target = new BasicFormattingGroup();

            // CopyFrom fills an existing group and Copy makes a new one; both end up equal to the
            // source, and equal groups hash alike.
            target.CopyFrom(group);
            var copy = VisualParametersGroupBase.Copy(group);

            Assert.True(VisualParametersGroupBase.Equals(group, target));
            Assert.Equal(group.GetHashCode(), copy.GetHashCode());
            Assert.Equal(group, copy.Clone());
            Assert.False(group.Equals(new TestCondition()));
            // Changing the copy leaves the source unchanged, so the two become unequal.
            copy.FontFamily = "Verdana";
            Assert.NotEqual(group, copy);
            Assert.Throws<ArgumentNullException>(() => target.CopyFrom<BasicFormattingGroup>(null));

            // ResetToUnknownValues sets ActiveState to null, which reads as IsActive false, and
            // marks the values unknown; Reset then gives a group that is not initialized, with
            // ActiveState false rather than null.
            copy.ResetToUnknownValues();
            Assert.Null(copy.ActiveState);
            Assert.False(copy.IsActive);
            Assert.False(copy.IsValueKnown(BasicFormattingGroupParameters.ContentAlignment));
            copy.Reset();
            Assert.False(copy.IsInitialized);
            Assert.False(copy.ActiveState);
        }

        [Fact]
        public void ConditionTemplateKeepsOperatorAndParameters()
        {
            // Three parameters are set, then a single one replaces only the first.
            var condition = new TestCondition { Operator = ConditionOperator.NotBetween, Parameters = new[] { "1", "2", "3" } };
            condition.Parameters = new[] { "5" };

            var copy = VisualParametersGroupBase.Copy(condition);

            Assert.Equal(ConditionOperator.NotBetween, copy.Operator);
            // The copy holds two parameters, 5 and 2: the later assignment changed the first, the
            // second survived, and the third is not carried over.
            Assert.Equal(new[] { "5", "2" }, copy.Parameters);
            Assert.Throws<ArgumentNullException>(() => condition.Parameters = null);

            // Archive with leading byte 1, a bool and a null nullable bool, then a marker byte.
            // After Deserialize the marker is still the next byte, so only the base fields were
            // read and the operator set earlier is kept.
            var baseOnly = new BitWriter();
            baseOnly.WriteByte(1);
            baseOnly.WriteBool(true);
            ArchiveUtils.WriteNullableBool(baseOnly, null);
            baseOnly.WriteByte(0);
            var reader = new BitReader(baseOnly.Bytes);
            copy.Deserialize(reader);
            Assert.Equal(0, reader.ReadByte());
            Assert.Equal(ConditionOperator.NotBetween, copy.Operator);
            Assert.True(copy.IsInitialized);
            Assert.Null(copy.ActiveState);
        }

        [Fact]
        public void OperatorTablesAnswerAndUnknownOperatorIsLogged()
        {
            // Each operator needs a fixed number of parameters: one for Contains, two for Between,
            // none for HasNoValue.
            Assert.Equal(1, ConditionBase.GetParametersCount(ConditionOperator.Contains));
            Assert.Equal(2, ConditionBase.GetParametersCount(ConditionOperator.Between));
            Assert.Equal(0, ConditionBase.GetParametersCount(ConditionOperator.HasNoValue));
            // NoData accepts any operator, even the undefined value 77, while the other data types
            // accept only the operators that suit them.
            Assert.True(ConditionBase.IsSupported(DataType.NoData, (ConditionOperator)77));
            Assert.True(ConditionBase.IsSupported(DataType.Alphanumeric, ConditionOperator.Contains));
            Assert.False(ConditionBase.IsSupported(DataType.Numeric, ConditionOperator.Contains));
            Assert.False(ConditionBase.IsSupported(DataType.Boolean, ConditionOperator.GreaterThan));
            // GetSupportedOperators filters the given list and keeps its order, dropping IsTrue
            // for Numeric, and it yields nothing for an empty list.
            Assert.Equal(new[] { ConditionOperator.Between, ConditionOperator.HasValue }, ConditionBase.GetSupportedOperators(DataType.Numeric, new[] { ConditionOperator.IsTrue, ConditionOperator.Between, ConditionOperator.HasValue }).ToArray());
            Assert.Empty(ConditionBase.GetSupportedOperators(DataType.Numeric, new ConditionOperator[0]));

            using (var log = new LogCapture())
            {
                // An undefined operator counts zero parameters and is written to the log with its
                // number quoted.
                Assert.Equal(0, ConditionBase.GetParametersCount((ConditionOperator)77));
                Assert.Contains(log.Lines, line => line.Contains("'77.'"));
            }
        }

        [Fact]
        public void ParentFormattingIsMixedFromItsChildren()
        {
            // The first child is initialized and active, with font 9 and both used flags set. The
            // second is visible for ForeColor and FontSize only, with font 10, and is active but
            // not initialized. The third is bare, and both formatted children use red.
            var parent = parentOf(
                node(new BasicFormattingGroup { ForeColor = Color.Red, IsForeColorUsed = true, IsBackColorUsed = true, FontSize = 9f, IsInitialized = true, IsActive = true }),
                node(new BasicFormattingGroup(BasicFormattingGroupParameters.ForeColor | BasicFormattingGroupParameters.FontSize) { ForeColor = Color.Red, FontSize = 10f, IsActive = true }),
                new VisualParameters());

            // Three null defaults match the three children, and no metadata is given.
            VisualParametersMixer.UpdateParentFromChildren(parent, new VisualParameters[3], null);

            var mixed = parent.BasicFormatting;
            // The mixed visible set equals the second child's. The shared red stays known, while
            // font 9 against 10 and the differing ForeColorUsed flags become unknown.
            Assert.Equal(BasicFormattingGroupParameters.ForeColor | BasicFormattingGroupParameters.FontSize, mixed.VisibleElements);
            Assert.True(mixed.IsValueKnown(BasicFormattingGroupParameters.ForeColor));
            Assert.Equal(Color.Red.ToArgb(), mixed.ForeColor.ToArgb());
            Assert.False(mixed.IsValueKnown(BasicFormattingGroupParameters.FontSize));
            Assert.False(mixed.IsValueKnown(BasicFormattingGroupParameters.ForeColorUsed));
            // Although only the first child is initialized, the mixed group is initialized, and
            // ActiveState stays true.
            Assert.True(mixed.IsInitialized);
            Assert.True(mixed.ActiveState);

            // A mixed parent mixed again keeps the used flags unknown although the colours agree.
            var grandParent = parentOf(parent, node(new BasicFormattingGroup { ForeColor = Color.Red, IsForeColorUsed = false }));
            // The grandparent's two reds agree, so ForeColor stays known. The mixed ActiveState of
            // true meets a second child that was not made active, which leaves ActiveState null.
            VisualParametersMixer.UpdateParentFromChildren(grandParent, new VisualParameters[2], null);
            Assert.True(grandParent.BasicFormatting.IsValueKnown(BasicFormattingGroupParameters.ForeColor));
            Assert.False(grandParent.BasicFormatting.IsValueKnown(BasicFormattingGroupParameters.ForeColorUsed));
            Assert.False(grandParent.BasicFormatting.IsValueKnown(BasicFormattingGroupParameters.BackColorUsed));
            Assert.Null(grandParent.BasicFormatting.ActiveState);

            var leaf = node(new BasicFormattingGroup { FontFamily = "leaf" });
            // A node without children keeps its own formatting. A defaults array whose length
            // differs from the child count throws ArgumentException, and a null array throws
            // ArgumentNullException.
            VisualParametersMixer.UpdateParentFromChildren(leaf, new VisualParameters[0], null);
            Assert.Equal("leaf", leaf.BasicFormatting.FontFamily);
            Assert.Throws<ArgumentException>(() => VisualParametersMixer.UpdateParentFromChildren(leaf, new VisualParameters[1], null));
            Assert.Throws<ArgumentNullException>(() => VisualParametersMixer.UpdateParentFromChildren(leaf, null, null));
        }

        [Fact]
        public void NotInitializedChildrenAreResetBeforeMixing()
        {
            // fromMetadata and fromDefault are active but not initialized, and initialized is the
            // reverse; the three defaults line up with them by position.
            var fromMetadata = new BasicFormattingGroup { FontFamily = "own", IsActive = true };
            var fromDefault = new BasicFormattingGroup { FontFamily = "own", IsActive = true };
            var initialized = new BasicFormattingGroup { FontFamily = "own", IsInitialized = true };
            var parent = parentOf(node(fromMetadata), node(fromDefault), node(initialized));
            var defaults = new[] { node(new BasicFormattingGroup { FontFamily = "default" }), node(new BasicFormattingGroup { FontFamily = "default", IsInitialized = true, IsActive = false }), node(new BasicFormattingGroup { FontFamily = "default", IsInitialized = true }) };

            // The assertions read the child groups created above, so the mixer changes those
            // groups in place instead of giving the nodes new ones.
            VisualParametersMixer.UpdateParentFromChildren(parent, defaults, new Metadata());

            // An uninitialized child whose default is also uninitialized is reset through
            // metadata. One whose default is initialized takes the default's values but keeps its
            // own uninitialized state and true ActiveState. An initialized child is left alone.
            Assert.Equal("metadata", fromMetadata.FontFamily);
            Assert.Equal("default", fromDefault.FontFamily);
            Assert.False(fromDefault.IsInitialized);
            Assert.True(fromDefault.ActiveState);
            Assert.Equal("own", initialized.FontFamily);
            // After these resets the children hold metadata, default and own, so the parent's font
            // family is unknown.
            Assert.False(parent.BasicFormatting.IsValueKnown(BasicFormattingGroupParameters.FontFamily));
        }

        [Fact]
        public void TemplateIsMergedIntoNotInitializedGroupsOfATree()
        {
            // Both template groups are initialized. The tree root has its own initialized
            // formatting, while its child starts bare and the second node has an uninitialized
            // group.
            var template = node(new BasicFormattingGroup { FontFamily = "template", IsInitialized = true });
            template.Histogram = new HistogramGroup { IsInitialized = true };
            var child = new VisualParameters();
            var tree = parentOf(child);
            tree.BasicFormatting = new BasicFormattingGroup { FontFamily = "own", IsInitialized = true };
            var second = node(new BasicFormattingGroup { FontFamily = "own" });

            // MergeParameters returns the tree it was given and also reaches its children; the
            // array form merges into each listed node.
            Assert.Same(tree, VisualParametersMixer.MergeParameters(template, tree));
            VisualParametersMixer.MergeParameters(template, new[] { second });

            // Initialized groups keep their values, while uninitialized ones receive a separate
            // copy of the template group, including the histogram.
            Assert.Equal("own", tree.BasicFormatting.FontFamily);
            Assert.Equal("template", child.BasicFormatting.FontFamily);
            Assert.NotSame(template.BasicFormatting, child.BasicFormatting);
            Assert.True(child.Histogram.IsInitialized);
            Assert.Equal("template", second.BasicFormatting.FontFamily);
            // The array form accepts a null template without throwing, but a null target tree
            // throws.
            VisualParametersMixer.MergeParameters(null, new[] { new VisualParameters() });
            Assert.Throws<ArgumentNullException>(() => VisualParametersMixer.MergeParameters(template, (VisualParameters)null));
        }
    }
}
