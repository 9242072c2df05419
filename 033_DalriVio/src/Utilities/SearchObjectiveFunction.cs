namespace DalriVio.Utilities
{
    /// <summary>
    /// Defines the delegate used to calculate optimization cost in terms of parameter inputs.
    /// </summary>
    /// <param name="parameterArray">An ordered array of parameters to be evaluated.</param>
    public delegate double SearchObjectiveFunction(double[] parameterArray);
}
