namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// A condition template: an operator and its parameter values.
    /// </summary>
    public interface IConditionBase
    {
        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        ConditionOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets the operator's parameter values.
        /// </summary>
        string[] Parameters { get; set; }
    }
}
