using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Market.Service.OrdPosTrkAdapterContract;
using QUAREVIA.Market.UI.Widget.SpreadMatrix.Nugget;

namespace QUAREVIA.Market.UI.Widget.SpreadMatrix
{
    /// <summary>
    /// The spread matrix's preferences: a typed value per key, the order sizes and the button
    /// colours. A real change raises <see cref="Changed"/> with its key; between
    /// <see cref="SuspendChanged"/> and <see cref="ResumeChanged"/> the keys are collected instead.
    /// </summary>
    public class PreferencesTable
    {
        #region Private fields

        /// <summary>
        /// A key that was never set holds its type's default value; months start empty.
        /// </summary>
        private readonly Dictionary<PreferencesKey, object> _preferences = new Dictionary<PreferencesKey, object>
        {
            { PreferencesKey.Months, new byte[0] },
        };

        private readonly Dictionary<ButtonColorKey, Color> _buttonColors = new Dictionary<ButtonColorKey, Color>();
        private readonly HashSet<PreferencesKey> _changedKeys = new HashSet<PreferencesKey>();
        private decimal[] _predefinedOrderSizes = { 1, 5, 10, 20, 50, 100 };
        private decimal _defaultOrderSize = 1;
        private bool _isChangedSuspended;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a table with the default preferences: bid buttons blue, offer buttons red.
        /// </summary>
        public PreferencesTable()
        {
            foreach (ButtonFaceColorScheme scheme in Enum.GetValues(typeof(ButtonFaceColorScheme)))
            {
                foreach (WorkingOrdersState state in Enum.GetValues(typeof(WorkingOrdersState)))
                {
                    _buttonColors[new ButtonColorKey(scheme, state)] = scheme.ToString().StartsWith("Bid") ? Color.Blue : Color.Red;
                }
            }
        }

        #endregion

        #region Public properties and events

        /// <summary>
        /// Raised with the keys that changed: at once outside a batch, once per batch inside one.
        /// </summary>
        public event EventHandler<CumulativeEventArgs<PreferencesKey>> Changed;

        /// <summary>
        /// Gets a copy of the predefined order sizes.
        /// </summary>
        public decimal[] PredefinedOrderSizes
        {
            get { return (decimal[])_predefinedOrderSizes.Clone(); }
        }

        /// <summary>
        /// Gets the default order size.
        /// </summary>
        public decimal DefaultOrderSize
        {
            get { return _defaultOrderSize; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the preference's value; the type's default when it is not set.
        /// </summary>
        public T GetPreference<T>(PreferencesKey key)
        {
            object value;
            return _preferences.TryGetValue(key, out value) ? (T)value : default(T);
        }

        /// <summary>
        /// Sets the value; an equal value (arrays by content) changes nothing.
        /// </summary>
        public void SetPreference<T>(PreferencesKey key, T value)
        {
            if (StructuralComparisons.StructuralEqualityComparer.Equals(GetPreference<T>(key), value))
            {
                return;
            }
            _preferences[key] = value;
            onChanged(key);
        }

        /// <summary>
        /// Replaces the predefined order sizes; a change raises Changed when asked to.
        /// </summary>
        public void UpdatePredefinedOrderSizes(decimal[] sizes, bool raiseChanged)
        {
            if (StructuralComparisons.StructuralEqualityComparer.Equals(_predefinedOrderSizes, sizes))
            {
                return;
            }
            _predefinedOrderSizes = (decimal[])sizes.Clone();
            if (raiseChanged)
            {
                onChanged(PreferencesKey.PredefinedOrderSizes);
            }
        }

        /// <summary>
        /// Replaces the default order size; a change raises Changed when asked to.
        /// </summary>
        public void UpdateDefaultOrderSize(decimal size, bool raiseChanged)
        {
            if (_defaultOrderSize == size)
            {
                return;
            }
            _defaultOrderSize = size;
            if (raiseChanged)
            {
                onChanged(PreferencesKey.DefaultOrderSize);
            }
        }

        /// <summary>
        /// Sets the given button colours; the others keep theirs.
        /// </summary>
        public void UpdateButtonColors(IDictionary<ButtonColorKey, Color> colors)
        {
            var isChanged = false;
            foreach (var color in colors)
            {
                Color current;
                if (!_buttonColors.TryGetValue(color.Key, out current) || current.ToArgb() != color.Value.ToArgb())
                {
                    _buttonColors[color.Key] = color.Value;
                    isChanged = true;
                }
            }
            if (isChanged)
            {
                onChanged(PreferencesKey.ButtonColors);
            }
        }

        /// <summary>
        /// Gets the button colour of the scheme and state.
        /// </summary>
        public Color GetButtonColor(ButtonFaceColorScheme scheme, WorkingOrdersState state)
        {
            return _buttonColors[new ButtonColorKey(scheme, state)];
        }

        /// <summary>
        /// Starts collecting changed keys instead of raising Changed.
        /// </summary>
        public void SuspendChanged()
        {
            _isChangedSuspended = true;
        }

        /// <summary>
        /// Ends the batch: raises one Changed with the collected keys, or drops them.
        /// </summary>
        public void ResumeChanged(bool raiseChanged)
        {
            _isChangedSuspended = false;
            var changedKeys = new List<PreferencesKey>(_changedKeys);
            _changedKeys.Clear();
            if (raiseChanged && changedKeys.Count > 0)
            {
                Changed?.Invoke(this, new CumulativeEventArgs<PreferencesKey>(changedKeys));
            }
        }

        #endregion

        #region Private methods

        private void onChanged(PreferencesKey key)
        {
            if (_isChangedSuspended)
            {
                _changedKeys.Add(key);
            }
            else
            {
                Changed?.Invoke(this, new CumulativeEventArgs<PreferencesKey>(new[] { key }));
            }
        }

        #endregion
    }
}
