/*
 * Finds which of a column's conditional-colouring conditions a numeric cell's value meets, so a
 * tooltip can list them. CreateSimpleConditionsData converts the value to a double once. It then
 * passes each active condition to isMet and turns each met one into a caption of operator and
 * parameters, with the condition's colour. isMet drops operators not supported for numeric data.
 * It handles the value-presence operators before any parsing and compares against bounds parsed in
 * the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using QUAREVIA.Market.Service.VisualParametersContract;
using QUAREVIA.Market.Service.VisualParametersContract.Matcher;
using QUAREVIA.Monitor.Service.ComponentsContract.ToolTipBodyComponentsContract;
using QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource
{
    /// <summary>
    /// Helpers of the numeric cells.
    /// </summary>
    internal static class NumericCellUtils
    {
        #region Methods

        /// <summary>
        /// Gets the column's active conditional-colouring conditions that the value meets; empty
        /// without a context.
        /// </summary>
        public static IList<SimpleConditionData> CreateSimpleConditionsData<T>(PortfolioMonitorColumnContext context, T? value)
            where T : struct
        {
            var result = new List<SimpleConditionData>();
            if (context == null)
            {
                // Without a context there are no conditions, so the result is an empty list, not
                // null.
                return result;
            }
            // The invariant culture keeps the conversion independent of the thread's locale; a
            // missing value stays null so HasNoValue can still be met.
            double? number = value.HasValue ? Convert.ToDouble(value.Value, CultureInfo.InvariantCulture) : (double?)null;
            foreach (var condition in context.Parameters.ConditionalColoringConditions)
            {
                if (condition.IsActive && isMet(condition.Operator, condition.Parameters, number))
                {
                    // Only the operator's parameter count goes into the caption; for HasValue with
                    // a count of zero the join is empty, and Trim turns "HasValue " into
                    // "HasValue".
                    var parameters = string.Join(" ", condition.Parameters, 0, ConditionBase.GetParametersCount(condition.Operator));
                    result.Add(new SimpleConditionData((condition.Operator + " " + parameters).Trim(), condition.Color));
                }
            }
            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Evaluates a numeric operator; an unsupported operator or a parameter that is not a
        /// number is not met.
        /// </summary>
        private static bool isMet(ConditionOperator conditionOperator, string[] parameters, double? value)
        {
            if (!ConditionBase.IsSupported(DataType.Numeric, conditionOperator))
            {
                return false;
            }
            // Checked before parsing, so these operators need no parameters and can match a null
            // value.
            if (conditionOperator == ConditionOperator.HasValue || conditionOperator == ConditionOperator.HasNoValue)
            {
                return value.HasValue == (conditionOperator == ConditionOperator.HasValue);
            }
            // The operator sets the array's length, so parameters must hold at least that many
            // entries.
            var bounds = new double[ConditionBase.GetParametersCount(conditionOperator)];
            for (var i = 0; i < bounds.Length; ++i)
            {
                // Float style in the invariant culture accepts "1.5" or "-2e3" but not "1,5" or
                // thousands separators; any bound that fails to parse leaves the condition unmet.
                if (!double.TryParse(parameters[i], NumberStyles.Float, CultureInfo.InvariantCulture, out bounds[i]))
                {
                    return false;
                }
            }
            // Checked after parsing, so a null value fails every comparison operator.
            if (!value.HasValue)
            {
                return false;
            }
            switch (conditionOperator)
            {
                case ConditionOperator.GreaterThan:
                    return value > bounds[0];
                case ConditionOperator.LessThan:
                    return value < bounds[0];
                // Min and Max order the bounds, so {"10","5"} and {"5","10"} both mean 5 to 10
                // inclusive; 5 and 10 themselves are met.
                case ConditionOperator.Between:
                    return value >= Math.Min(bounds[0], bounds[1]) && value <= Math.Max(bounds[0], bounds[1]);
                // Every other supported operator is taken as outside the range: with bounds 5 and
                // 10, the values 4 and 11 are met but 5 is not.
                default:
                    return value < Math.Min(bounds[0], bounds[1]) || value > Math.Max(bounds[0], bounds[1]);
            }
        }

        #endregion
    }
}
