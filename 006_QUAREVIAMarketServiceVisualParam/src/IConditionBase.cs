namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// A condition template: an operator and its parameter values.
    /// </summary>
    public interface IConditionBase
    {
        ConditionOperator Operator { get; set; }

        string[] Parameters { get; set; }
    }
}
