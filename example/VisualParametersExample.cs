/*
 * Round-trips a formatting group through the bit writer and reader, reads a hand-built version 0
 * condition stream, and rejects an unknown version byte. It then compares copies and resets,
 * queries the operator tables of conditions, mixes three children into their parent using defaults
 * and metadata, and merges a template into a tree. ValueCondition and Metadata are the caller-side
 * types these calls need: a concrete condition with equality and cloning, and a metadata provider
 * whose Reset supplies font defaults.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Market.Service.VisualParametersContract;
using QUAREVIA.Market.Service.VisualParametersContract.BasicFormatting;
using QUAREVIA.Market.Service.VisualParametersContract.Matcher;

namespace QUAREVIA.Example
{
    /// <summary>
    /// Part 006: persisting, copying, mixing and merging visual-parameter groups, and condition templates.
    /// </summary>
    internal static class VisualParametersExample
    {
        #region Caller's types

        /// <summary>
        /// The caller's own condition, as the callers of ConditionBase derive one.
        /// </summary>
        private sealed class ValueCondition : ConditionBase
        {
            public override bool Equals(VisualParametersGroupBase other)
            {
                // The type check comes first, so a group of another type never compares equal.
                // Field comparison is left to the base's static Equals.
                return other is ValueCondition condition && Equals(this, condition);
            }

            public override object Clone()
            {
                // Cloning goes through the base's Copy, the same path step 3 uses to read a
                // condition back.
                return Copy(this);
            }
        }

        /// <summary>
        /// The caller's metadata: defaults for a group that neither it nor its template initialized.
        /// </summary>
        private sealed class Metadata : IMetadataProvider, IVisualParametersGroupMetadata<BasicFormattingGroup, BasicFormattingGroupParameters>
        {
            public IVisualParametersGroupMetadata<BasicFormattingGroup, BasicFormattingGroupParameters> BasicFormattingMetadata
            {
                // The class serves as its own formatting metadata, so the mixer receives this
                // object and its Reset values.
                get { return this; }
            }

            public void Reset(BasicFormattingGroup data)
            {
                // Step 4 prints the second child's font family and size, which can be compared
                // with these values.
                data.FontFamily = "Tahoma";
                data.FontSize = 9f;
            }
        }

        #endregion

        #region Run

        public static void Run(string[] args)
        {
            // ActiveState is null here and prints as "unknown" after the round trip.
            var group = new BasicFormattingGroup { ForeColor = Color.Red, IsForeColorUsed = true, FontFamily = "Arial", FontSize = 9.5f, IsInitialized = true, ActiveState = null };
            var writer = new BitWriter();
            group.Serialize(writer);
            var read = new BasicFormattingGroup();
            read.Deserialize(new BitReader(writer.Bytes));
            // Prints the byte count, then compares the read-back group with the original and
            // prints its fields.
            Console.WriteLine("1. {0} bytes; read back equal: {1}, fore colour {2}, font {3} {4}, active {5}", writer.Bytes.Length, read.Equals(group), read.ForeColor.Name, read.FontFamily, read.FontSize, read.ActiveState?.ToString() ?? "unknown");
            // Writes the layout by hand: version byte 0, two bools, byte 1, the operator, a
            // parameter count of 2, then two nullable strings. The printed fields show how
            // ValueCondition reads it.
            var version0 = new BitWriter();
            version0.WriteByte(0);
            version0.WriteBool(true);
            version0.WriteBool(true);
            version0.WriteByte(1);
            version0.WriteByte((byte)ConditionOperator.Between);
            ArchiveUtils.WriteInt32(version0, 2);
            ArchiveUtils.WriteNullableString(version0, "1");
            ArchiveUtils.WriteNullableString(version0, "5");
            var old = new ValueCondition();
            old.Deserialize(new BitReader(version0.Bytes));
            Console.WriteLine("   version 0: initialized {0}, active {1}, {2} {3}..{4}", old.IsInitialized, old.ActiveState, old.Operator, old.Parameters[0], old.Parameters[1]);
            try
            {
                // A lone byte 7 as the version is expected to throw InvalidOperationException,
                // whose message is printed.
                new BasicFormattingGroup().Deserialize(new BitReader(new byte[] { 7 }));
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("   version 7: {0}", e.Message);
            }

            var copy = VisualParametersGroupBase.Copy(group);
            var target = new BasicFormattingGroup();
            target.CopyFrom(group);
            // Checks both copy paths against the original, plus hash equality for the static copy.
            Console.WriteLine("2. Copy equal {0}, CopyFrom equal {1}, same hash {2}", copy.Equals(group), target.Equals(group), copy.GetHashCode() == group.GetHashCode());
            copy.FontSize = 12f;
            Console.WriteLine("   after a change: equal {0}", copy.Equals(group));
            // Reset and ResetToUnknownValues are shown one after the other on the same copy. The
            // second prints its active state and whether the fore colour is still known.
            copy.Reset();
            Console.WriteLine("   Reset: initialized {0}, active {1}", copy.IsInitialized, copy.ActiveState);
            copy.ResetToUnknownValues();
            Console.WriteLine("   ResetToUnknownValues: active {0}, fore colour known {1}", copy.ActiveState?.ToString() ?? "unknown", copy.IsValueKnown(BasicFormattingGroupParameters.ForeColor));

            // The operator is given three parameters. The read-back copy's list shows which of
            // them survive serialization.
            var condition = new ValueCondition { Operator = ConditionOperator.GreaterThan, Parameters = new[] { "1.5", "x", "dropped" } };
            var conditionCopy = VisualParametersGroupBase.Copy(condition);
            Console.WriteLine("3. condition read back: {0} [{1}]", conditionCopy.Operator, string.Join(", ", conditionCopy.Parameters));
            // Base data only: version 1, a bool and a nullable bool, followed by a 0 byte. Reading
            // the next byte afterwards shows whether deserialization stopped before it, and the
            // operator shows whether the condition part was touched.
            var baseOnly = new BitWriter();
            baseOnly.WriteByte(1);
            baseOnly.WriteBool(true);
            ArchiveUtils.WriteNullableBool(baseOnly, true);
            baseOnly.WriteByte(0);
            var reader = new BitReader(baseOnly.Bytes);
            conditionCopy.Deserialize(reader);
            Console.WriteLine("   base data then 0: next byte {0}, operator still {1}", reader.ReadByte(), conditionCopy.Operator);
            Console.WriteLine("   parameters: Between {0}, IsTrue {1}, EqualsTo {2}", ConditionBase.GetParametersCount(ConditionOperator.Between), ConditionBase.GetParametersCount(ConditionOperator.IsTrue), ConditionBase.GetParametersCount(ConditionOperator.EqualsTo));
            Console.WriteLine("   Between on Numeric {0}, on Alphanumeric {1}; Boolean supports: {2}", ConditionBase.IsSupported(DataType.Numeric, ConditionOperator.Between), ConditionBase.IsSupported(DataType.Alphanumeric, ConditionOperator.Between), string.Join(", ", ConditionBase.GetSupportedOperators(DataType.Boolean, (ConditionOperator[])Enum.GetValues(typeof(ConditionOperator)))));
            // The listener shows any trace message raised for the unknown operator. Clear then
            // removes every listener, including the default one and any added earlier in the
            // process.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            Console.WriteLine("   unknown operator counts {0}", ConditionBase.GetParametersCount((ConditionOperator)99));
            Trace.Listeners.Clear();

            var parent = new VisualParameters();
            // The three children differ in visible elements, initialization and active state. Only
            // the first has all elements visible and is initialized and active.
            parent.Children.Add(new VisualParameters { BasicFormatting = new BasicFormattingGroup(BasicFormattingGroupParameters.All) { ForeColor = Color.Red, FontSize = 9f, IsInitialized = true, IsActive = true } });
            parent.Children.Add(new VisualParameters { BasicFormatting = new BasicFormattingGroup(BasicFormattingGroupParameters.ForeColor | BasicFormattingGroupParameters.FontSize) { ForeColor = Color.Red, FontSize = 10f, IsActive = true } });
            parent.Children.Add(new VisualParameters { BasicFormatting = new BasicFormattingGroup() { ForeColor = Color.Red, FontSize = 11f } });
            // There is one default per child, in the same order. Only the third default is
            // initialized; step 4 prints the children's fonts after mixing.
            var defaults = new[] { new VisualParameters(), new VisualParameters(), new VisualParameters { BasicFormatting = new BasicFormattingGroup { ForeColor = Color.Red, FontSize = 9f, IsInitialized = true } } };
            VisualParametersMixer.UpdateParentFromChildren(parent, defaults, new Metadata());
            var mixed = parent.BasicFormatting;
            Console.WriteLine("4. children reset: second {0} {1}pt, third {2}pt", parent.Children[1].BasicFormatting.FontFamily, parent.Children[1].BasicFormatting.FontSize, parent.Children[2].BasicFormatting.FontSize);
            Console.WriteLine("   mixed: visible {0}; fore colour known {1} ({2}); font size known {3}; initialized {4}; active {5}", mixed.VisibleElements, mixed.IsValueKnown(BasicFormattingGroupParameters.ForeColor), mixed.ForeColor.Name, mixed.IsValueKnown(BasicFormattingGroupParameters.FontSize), mixed.IsInitialized, mixed.ActiveState?.ToString() ?? "unknown");
            try
            {
                // No defaults for three children is expected to throw ArgumentException, and its
                // message is printed.
                VisualParametersMixer.UpdateParentFromChildren(parent, new VisualParameters[0], null);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("   count mismatch: {0}", e.Message);
            }

            var template = new VisualParameters { BasicFormatting = new BasicFormattingGroup { FontFamily = "Courier", IsInitialized = true } };
            var tree = new VisualParameters { BasicFormatting = new BasicFormattingGroup { FontFamily = "Verdana", IsInitialized = true } };
            tree.Children.Add(new VisualParameters());
            // The tree root and the template both have a font family, but the child has none. The
            // printout shows which value each one ends up with.
            VisualParametersMixer.MergeParameters(template, new[] { tree });
            // The last check compares references: it prints true only if a null template returns
            // the same tree object.
            Console.WriteLine("5. merged: node keeps {0}, child takes {1}; null source leaves it: {2}", tree.BasicFormatting.FontFamily, tree.Children[0].BasicFormatting.FontFamily, VisualParametersMixer.MergeParameters(null, tree) == tree);
        }

        #endregion
    }
}
