using System;
using System.Collections.Generic;
using System.Linq;
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Market.Service.VisualParametersContract.BasicFormatting;

namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// This class represents a mixer that can merge (mix) different visual parameters.
    /// </summary>
    public static class VisualParametersMixer
    {
        /// <summary>
        /// Updates the parent <see cref="VisualParameters"/> based on its children:
        /// <para>
        /// 1) mixes basic formatting if it's possible;
        /// </para>
        /// <para>
        /// 2) resets all not initialized children using passed data and metadata providers.
        /// </para>
        /// </summary>
        /// <param name="parent">The parent <see cref="VisualParameters"/>.</param>
        /// <param name="defaultParameters">The <see cref="VisualParameters"/> to use as a default.</param>
        /// <param name="metadataProvider">The <see cref="IMetadataProvider"/> to get metadata for.</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="parent"/> is null.
        /// <para>
        /// If <paramref name="defaultParameters"/> is null.
        /// </para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If children count is not the same as default parameters count.
        /// </exception>
        public static void UpdateParentFromChildren(
            VisualParameters parent,
            IList<VisualParameters> defaultParameters,
            IMetadataProvider metadataProvider)
        {
            // Checks run before the empty-children early return, so a count mismatch throws even
            // when there are no children.
            QUAREVIAUtils.VerifyArgumentNotNull(parent, nameof(parent));
            QUAREVIAUtils.VerifyArgumentNotNull(defaultParameters, nameof(defaultParameters));
            QUAREVIAUtils.VerifyArgument(
                parent.Children.Count == defaultParameters.Count,
                "Children count should be the same as default parameters count.");

            if (parent.Children.Count == 0)
            {
                // With no children, the parent's BasicFormatting is left as it was.
                return;
            }

            // Without a metadata provider, uninitialized children are left as they are and only
            // mixing takes place.
            if (metadataProvider != null)
            {
                // Must run before mixing so the mixed result reflects the defaults just filled
                // into the children.
                resetNonInitializedParameters(parent, defaultParameters, metadataProvider);
            }

            // Replaces the parent's formatting outright. The result is null when no child has
            // BasicFormatting.
            parent.BasicFormatting = mixBasicFormatting(parent.Children);
        }

        /// <summary>
        /// Merges a source <see cref="VisualParameters"/> instance into the destination one.
        /// <para>This merging process happens recursively from the specified destination
        /// <see cref="VisualParameters"/> instance.</para>
        /// <para>Only not initialized parameters are merged.</para>
        /// <para>
        /// This merging iteration has only one exception: if source.InitializeChildren property is true,
        /// then it also must initialize all of its children.
        /// </para>
        /// <para>
        /// Time complexity: O(N). O(H) additional memory is required, where H is the specified
        /// destination VisualParameters instance height.
        /// </para>
        /// </summary>
        /// <param name="source"> The <see cref="VisualParameters"/> that is a source.</param>
        /// <param name="destination">The <see cref="VisualParameters"/> that is a destination. null is not allowed.</param>
        /// <returns>destination <see cref="VisualParameters"/> instance.</returns>
        public static VisualParameters MergeParameters(
            VisualParameters source,
            VisualParameters destination)
        {
            QUAREVIAUtils.VerifyArgumentNotNull(destination, nameof(destination));
            if (source == null)
            {
                return destination;
            }

            // Children are merged before the node itself, depth first. Recursion depth equals the
            // tree height, which is the O(H) memory noted above.
            foreach (var childParameters in destination.Children)
            {
                MergeParameters(source, childParameters);
            }

            VisualParameters.MergeParameters(source, destination);

            return destination;
        }

        /// <summary>
        /// Merges a source <see cref="VisualParameters"/> instance into the destination enumeration.
        /// <para>This merging process happens recursively from each instance in the specified enumeration.</para>
        /// <para>Only not initialized parameters are merged.</para>
        /// <para>
        /// This merging iteration has only one exception: if source.InitializeChildren property is true,
        /// then it also must initialize all of its children.
        /// </para>
        /// </summary>
        /// <param name="source">The <see cref="VisualParameters"/> that is a source.</param>
        /// <param name="destination">The <see cref="VisualParameters"/> enumeration that is a destination. null is not allowed.</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="destination"/> is null;
        /// </exception>
        public static void MergeParameters(
            VisualParameters source,
            IEnumerable<VisualParameters> destination)
        {
            QUAREVIAUtils.VerifyArgumentNotNull(destination, nameof(destination));
            if (source == null)
            {
                return;
            }

            foreach (var element in destination)
            {
                MergeParameters(source, element);
            }
        }

        /// <summary>
        /// Resets the data to the default values using appropriate metadata.
        /// If defaultData is uninitialized, then only metadata reset is performed.
        /// </summary>
        /// <typeparam name="TData">The type of data to reset.</typeparam>
        /// <typeparam name="TMetadata">The type of metadata to use for resetting.</typeparam>
        /// <typeparam name="TMetadataEnum">The type of metadata enumeration to get specific arguments for resetting.</typeparam>
        /// <param name="data">The data to reset.</param>
        /// <param name="defaultData">The default data to use for resetting.</param>
        /// <param name="metadata">The metadata to reset.</param>
        /// <returns>True if metadata reset is performed; false if default data is copied.</returns>
        public static bool ResetData<TData, TMetadata, TMetadataEnum>(
            TData data,
            TData defaultData,
            TMetadata metadata)
            where TData : VisualParametersGroupBase, new()
            where TMetadata : class, IVisualParametersGroupMetadata<TData, TMetadataEnum>
        {
            // With no usable default, the metadata supplies the values and the flags are left to
            // metadata.Reset.
            if (defaultData == null || !defaultData.IsInitialized)
            {
                metadata.Reset(data);
                return true;
            }

            // CopyFrom overwrites IsInitialized and ActiveState, so both are saved here and
            // restored after the copy. Only the other values come from the default.
            var isInitialized = data.IsInitialized;
            var isActive = data.ActiveState;

            data.CopyFrom(defaultData);
            data.IsInitialized = isInitialized;
            data.ActiveState = isActive;

            return false;
        }

        #region Private methods

        private static void resetNonInitializedParameters(
            VisualParameters parent,
            IList<VisualParameters> defaultParameters,
            IMetadataProvider metadataProvider)
        {
            for (var i = 0; i < parent.Children.Count; ++i)
            {
                // Relies on defaultParameters being index-aligned with Children, which was checked
                // as an equal count in the caller.
                parent.Children[i].InitializeIfNecessary(defaultParameters[i], metadataProvider);
            }
        }

        private static BasicFormattingGroup mixBasicFormatting(
            IEnumerable<BasicFormattingGroup> allGroupsValues)
        {
            // Deferred query. Each later Exists or Select enumerates it again and re-applies the
            // null filter.
            var allGroups = allGroupsValues.Where(group => group != null);

            if (allGroups.IsEmpty())
            {
                return null;
            }

            // Visible elements are intersected across groups. An element stays visible only if
            // every group shows it.
            var mixingBasicFormatting = new BasicFormattingGroup(
                allGroups
                    .Select(group => group.VisibleElements)
                    .Aggregate(BasicFormattingGroupParameters.All, (elements, next) => elements&next));

            // Everything starts unknown, then Reset clears IsInitialized and IsActive. ActiveState
            // is overwritten by the mix right after.
            mixingBasicFormatting.ResetToUnknownValues();
            mixingBasicFormatting.Reset();

            // Stays null (unknown) when the children's active states differ.
            bool? mixedValue_ActiveState = null;
            mixValues(
                allGroups.Select(group => group.ActiveState),
                ref mixedValue_ActiveState);
            mixingBasicFormatting.ActiveState = mixedValue_ActiveState;

            //IsInitialized
            mixingBasicFormatting.IsInitialized = allGroups.Exists(group => group.IsInitialized);

            // ForeColor
            var mixedValue_ForeColor = mixingBasicFormatting.ForeColor;
            // A field becomes known only when every group knows it and all values are equal.
            // Otherwise the starting value is kept and marked unknown.
            bool foreColorCanBeMixed = mixValues(
                allGroups, BasicFormattingGroupParameters.ForeColor, group => group.ForeColor, ref mixedValue_ForeColor);
            mixingBasicFormatting.ForeColor = mixedValue_ForeColor;
            mixingBasicFormatting.SetValueKnownState(BasicFormattingGroupParameters.ForeColor, foreColorCanBeMixed);

            // IsForeColorUsed.
            var mixedValue_IsForeColorUsed = mixingBasicFormatting.IsForeColorUsed;
            // The "used" flags are gated on their own known flag, under which their result is
            // recorded.
            bool foreColorUsedCanBeMixed = mixValues(
                allGroups, BasicFormattingGroupParameters.ForeColorUsed, group => group.IsForeColorUsed, ref mixedValue_IsForeColorUsed);
            mixingBasicFormatting.IsForeColorUsed = mixedValue_IsForeColorUsed;
            mixingBasicFormatting.SetValueKnownState(BasicFormattingGroupParameters.ForeColorUsed, foreColorUsedCanBeMixed);

            // BackColor.
            var mixedValue_BackColor = mixingBasicFormatting.BackColor;
            bool backColorCanBeMixed = mixValues(
                allGroups, BasicFormattingGroupParameters.BackColor, group => group.BackColor, ref mixedValue_BackColor);
            mixingBasicFormatting.BackColor = mixedValue_BackColor;
            mixingBasicFormatting.SetValueKnownState(BasicFormattingGroupParameters.BackColor, backColorCanBeMixed);

            // IsBackColorUsed.
            var mixedValue_IsBackColorUsed = mixingBasicFormatting.IsBackColorUsed;
            bool backColorUsedCanBeMixed = mixValues(
                allGroups, BasicFormattingGroupParameters.BackColorUsed, group => group.IsBackColorUsed, ref mixedValue_IsBackColorUsed);
            mixingBasicFormatting.IsBackColorUsed = mixedValue_IsBackColorUsed;
            mixingBasicFormatting.SetValueKnownState(BasicFormattingGroupParameters.BackColorUsed, backColorUsedCanBeMixed);

            // FontFamily.
            var mixedValue_FontFamily = mixingBasicFormatting.FontFamily;
            bool fontFamilyCanBeMixed = mixValues(
                allGroups, BasicFormattingGroupParameters.FontFamily, group => group.FontFamily, ref mixedValue_FontFamily);
            mixingBasicFormatting.FontFamily = mixedValue_FontFamily;
            mixingBasicFormatting.SetValueKnownState(BasicFormattingGroupParameters.FontFamily, fontFamilyCanBeMixed);

            // FontSize.
            var mixedValue_FontSize = mixingBasicFormatting.FontSize;
            bool fontSizeCanBeMixed = mixValues(
                allGroups, BasicFormattingGroupParameters.FontSize, group => group.FontSize, ref mixedValue_FontSize);
            mixingBasicFormatting.FontSize = mixedValue_FontSize;
            mixingBasicFormatting.SetValueKnownState(BasicFormattingGroupParameters.FontSize, fontSizeCanBeMixed);

            // FontStyle.
            var mixedValue_FontStyle = mixingBasicFormatting.FontStyle;
            bool fontStyleCanBeMixed = mixValues(
                allGroups, BasicFormattingGroupParameters.FontStyle, group => group.FontStyle, ref mixedValue_FontStyle);
            mixingBasicFormatting.FontStyle = mixedValue_FontStyle;
            mixingBasicFormatting.SetValueKnownState(BasicFormattingGroupParameters.FontStyle, fontStyleCanBeMixed);

            // ContentAlignment.
            var mixedValue_ContentAlignment = mixingBasicFormatting.ContentAlignment;
            bool contentAlignmentCanBeMixed = mixValues(
                allGroups, BasicFormattingGroupParameters.ContentAlignment, group => group.ContentAlignment, ref mixedValue_ContentAlignment);
            mixingBasicFormatting.ContentAlignment = mixedValue_ContentAlignment;
            mixingBasicFormatting.SetValueKnownState(BasicFormattingGroupParameters.ContentAlignment, contentAlignmentCanBeMixed);

            return mixingBasicFormatting;
        }

        private static BasicFormattingGroup mixBasicFormatting(IEnumerable<VisualParameters> parametersList)
        {
            return mixBasicFormatting(parametersList.Select(parameters => parameters.BasicFormatting));
        }

        private static bool mixValues<T>(
            IEnumerable<BasicFormattingGroup> groups,
            BasicFormattingGroupParameters parameterFlag,
            Func<BasicFormattingGroup, T> valueGetter,
            ref T mixedValue)
        {
            // One unknown value in any group makes the mixed value unknown.
            if (groups.Exists(group => !group.IsValueKnown(parameterFlag)))
            {
                return false;
            }

            return mixValues(groups.Select(valueGetter), ref mixedValue);
        }

        private static bool mixValues<T>(IEnumerable<T> values, ref T mixedValue)
        {
            if (values.IsEmpty())
            {
                return false;
            }

            // The first element, or the current mixedValue as a fallback. Equality below uses
            // object.Equals, so nulls compare equal to each other.
            var firstValue = values.GetTheFirstComeAcrossElement(mixedValue);

            // For example, sizes 10, 10 and 12 fail to mix, while 10, 10 and 10 give 10.
            if (values.Exists(value => !Equals(value, firstValue)))
            {
                return false;
            }

            mixedValue = firstValue;
            return true;
        }

        #endregion
    }
}
