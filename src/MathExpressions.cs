using System.Data;
using UnityEngine;

/// <summary>
/// Builds the random expressions of a round from the current stage's signals and works out their
/// values.
/// </summary>
public class MathExpressions : MonoBehaviour {

    /// <summary>
    /// numberOfTerms whole numbers from minValue to maxValue inclusive, joined by operators drawn from
    /// the stage's signals, with no spaces, for example "3*4-2".
    /// </summary>
    public string GetRandomExpression(int numberOfTerms, int minValue, int maxValue) {
        char[] signals = StageController._currentStage._signals;
        string expression = Random.Range(minValue, maxValue + 1).ToString();

        for (int i = 1; i < numberOfTerms; i++) {
            expression += signals[Random.Range(0, signals.Length)].ToString() + Random.Range(minValue, maxValue + 1).ToString();
        }
        return expression;
    }

    /// <summary>
    /// The expression's value, with '*' and '/' before '+' and '-'.
    /// </summary>
    public static double Evaluate(string expression) {
        return System.Convert.ToDouble(new DataTable().Compute(expression, null));
    }

    /// <summary>
    /// Drops the digits after the given number of places, so 3.79 with 1 gives 3.7.
    /// </summary>
    public float TruncateDecimal(float value, int decimals) {
        decimal factor = (decimal)System.Math.Pow(10, decimals);
        return (float)(System.Math.Truncate((decimal)value * factor) / factor);
    }
}
