/// <summary>
/// Computes a float result from a level that is also passed as a float.
/// </summary>
public interface IFormula
{
    float GetResult(float level);
}
