/*
 * Keeps the current expression and a preview of the next one, both from MathExpressions.
 * InitializeScript must run first to fetch that component and seed _nextExpression.
 * GetNewExpression moves the preview into current, evaluates it to the right answer, spawns an
 * enemy, updates the label and draws a new preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextControl : MonoBehaviour {



    public Text   _expressionText;


    [Tooltip("Numero de termos da Expressao")]
    public int    _numberOfTerms;
    [Tooltip("Valor maximo do termo")]
    public int    _maxValue;
    [Tooltip("Valor mínimo do termo")]
    public int    _minValue;

    [SerializeField]
    private string _currentExpression;
    [SerializeField]
    private string _nextExpression;
    [SerializeField]
    private string _rightAnswer;

    //Classe que gera as expressões
    private MathExpressions    _math;

    public void InitializeScript()
    {
        _math = GetComponent<MathExpressions>();
        _nextExpression = _math.GetRandomExpression(_numberOfTerms, _minValue, _maxValue);
    }

    void Awake()
    {
  
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SetUpNewGame() {

        // Replaces only the preview; the current expression and answer stay as they are.
        _nextExpression = _math.GetRandomExpression(_numberOfTerms, _minValue, _maxValue);

    }

    public void GetNewExpression()
    {
      
        //Getting our new expressions
        _currentExpression  = _nextExpression;
        // The answer is kept as a string, so GetRightAnswer gives callers text rather than a
        // number.
        _rightAnswer = MathExpressions.Evaluate(_currentExpression).ToString();

        //Sending to Enemy Script the New Numbers and Spawning
        GetComponent<EnemyControl>().GenerateEnemy();

        //Sending to TextMeshUI
        UpdateUI();

        //Generate a preview for the next
        _nextExpression = _math.GetRandomExpression(_numberOfTerms, _minValue, _maxValue);

    }


    public string GetRandomExpression()
    {
        return _math.GetRandomExpression(_numberOfTerms, _minValue, _maxValue);
    }

    //Puts our random expression in the UI
    public void UpdateUI()
    {

        _expressionText.text = TreatExpression(_currentExpression);
    }

        //Turn strings *-* into X
    public string TreatExpression(string aToTreat)
    {
        // '*' is shown as 'X' and the string is then Unicode-normalized; for example "3*4+2"
        // becomes "3X4+2".
        string toTreat = aToTreat.Replace('*', 'X');
        toTreat = toTreat.Normalize();

        return toTreat;
    }

    public string GetCurrentExpression()
    {

        return _currentExpression;
    }

    #region Convert Functions

    public string ConvertNumberToString(double aNumToConvert)
    {
        return aNumToConvert.ToString();
    }

    #endregion

    public string GetRightAnswer()
    {
        return _rightAnswer;
    }
}
