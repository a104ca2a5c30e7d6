/*
 * Checks the answer arithmetic: the evaluator's operator precedence, the expressions drawn for a
 * stage, and the timer that cuts digits off.
 */
using UnityEngine;
using Xunit;

public class AnswerRulesTests : GameTest {

    [Fact]
    public void EvaluateMultipliesAndDividesBeforeAddingAndSubtracting() {
        Assert.Equal(14, MathExpressions.Evaluate("2+3*4"));
        Assert.Equal(6, MathExpressions.Evaluate("8-6/3"));
        Assert.Equal(3.5, MathExpressions.Evaluate("7/2"));
        Assert.Equal(-1, MathExpressions.Evaluate("2-3"));
    }

    [Fact]
    public void ExpressionsTakeTheStageSignalsAndTermsWithinTheRange() {
        LoadMenu();
        StageController._currentStage = Get<StageController>()._stagesArr[2];
        MathExpressions math = Get<MathExpressions>();

        string all = "";
        for (int i = 0; i < 50; i++) {
            string expression = math.GetRandomExpression(4, 7, 9);
            // GetRandomExpression(4, 7, 9) must give four terms from 7 to 9 joined by three of the
            // stage's signs, with no spaces.
            Assert.Matches(@"^[7-9]([-+*][7-9]){3}$", expression);
            all += expression;
        }
        // Across the 50 draws, each sign and both range ends, 7 and 9, must appear at least once.
        Assert.All("+-*79", c => Assert.Contains(c, all));
    }

    [Fact]
    public void TheTimerDropsDigitsRatherThanRounding() {
        LoadMenu();
        // Cut to one decimal, 3.79 gives 3.7, not the rounded 3.8.
        Assert.Equal(3.7f, Get<MathExpressions>().TruncateDecimal(3.79f, 1));
        Run(2.2f);
        Assert.Equal("2", Text("Time"));
    }
}
