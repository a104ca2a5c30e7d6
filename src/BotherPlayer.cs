using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts game starts and scene transitions, then opens a popup or a full-screen ad once both
/// counts are high enough.
/// </summary>
public class BotherPlayer : MonoBehaviour {

    public Text _numberOfTimesPlayedTxt;
    public GameObject _botherPopUpPrefab;
    
    // Quantidade de transições de scene até chamar o painel ou o ad
    public int _numberOfTransitionToBother;

    // Quantidade de jogadas até começar a mostrar os ads
    public int _numberOfPlayingTimeToStartsAds;
    
    // Ativar a chamada do painel
    public bool _callBotherPanel;

    [Tooltip("Delay após início da scene para chamar painel")]
    public float delayToCallPanel;

    [Tooltip("Atual numero de scenes passadas")]
    [SerializeField]
    int _scenesTransitions;
    [SerializeField]
    int _numberOfTimesPlayed;

    /// <summary>
    /// Runs once per component start, so each start adds one to the stored play count and restarts
    /// the scene count.
    /// </summary>
    private void Start() {
        IncreaseTimesPlayed();
        _scenesTransitions = 0;
    }

    /// <summary>
    /// A missing key reads as 0, so the very first start stores 1.
    /// </summary>
    private void IncreaseTimesPlayed() {
        // Pegar numero de jogadas
        _numberOfTimesPlayed = PlayerPrefs.GetInt("NumberOfTimesPlayed");
        
        // Incrementar em 1
        _numberOfTimesPlayed++;
        
        // Salvar esse número
        PlayerPrefs.SetInt("NumberOfTimesPlayed", _numberOfTimesPlayed);
    }

    void Update() {
        
    }

    public void StopBothering() {
        PlayerPrefs.SetInt("StopBotheringPlayer", 1);
    }

    /// <summary>
    /// Waits first, then parents the popup to whichever Canvas is found first.
    /// </summary>
    IEnumerator CallBotherPanel() {
        // Aguarda o delay e pega o canvas
        yield return new WaitForSeconds(delayToCallPanel);
        GameObject canvas = FindObjectOfType<Canvas>().gameObject;
        
        // Instancia a janela passando o canvas como pai
        Instantiate(_botherPopUpPrefab, canvas.transform, false);
        // Reset so the next popup needs another full run of transitions.
        _scenesTransitions = 0;
    }

    public void IncreaseSceneTransitions(bool isGameLevel) {
        _scenesTransitions++;

        // Verificar se essa cena é a cena de jogo, se setado para chamar painel e se ja pode chamar o painel
        if (PlayerPrefs.GetInt("StopBotheringPlayer") == 0 && _scenesTransitions >= _numberOfTransitionToBother && !isGameLevel && _callBotherPanel)
            StartCoroutine(CallBotherPanel());

        // Does not check isGameLevel, so one transition can trigger both the popup and an ad.
        if (PlayerPrefs.GetInt("StopShowingAdsBOOL") == 0 && _scenesTransitions >= _numberOfTransitionToBother) {
            ShowAd();
        }
    }

    private void ShowAd() {
        if (CheckIfCanShowAd()) {
            // Reset only when an ad is shown; otherwise the count keeps growing and every later
            // transition tries again.
            _scenesTransitions = 0;
            GetComponent<AdManager>().InstantAd(string.Empty);
        }
    }

    public int GetNumberOfTimesPlayed() {
        return _numberOfTimesPlayed;
    }

    /// <summary>
    /// Strictly greater: with a threshold of 3, ads begin on the 4th start.
    /// </summary>
    private bool CheckIfCanShowAd() {
        if (_numberOfTimesPlayed > _numberOfPlayingTimeToStartsAds)
            return true;

        return false;
    }
}
