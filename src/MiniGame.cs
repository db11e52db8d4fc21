/*
 * Runs a mini game's start, finish and pause cycle and an optional pay-per-play gate. The count of
 * remaining plays is stored in PlayerPrefs under a key made from the prefix and _miniGameName.
 * StartGame spends a play, or buys more with coins, before it raises _onGameStarted. FinishGame
 * shows a prize and restores the start button. Opening the toybox pauses a running game until the
 * popup closes. Every change to PlayingGame or Paused is followed by _onActiveStateChanged with
 * the new Active value.
 */
using System;
using UnityEngine;

[Serializable]
public class MiniGameEvent : UnityEngine.Events.UnityEvent<bool>
{
}

public class MiniGame : MonoBehaviour
{
    private const string MiniGamePaywallPrefix = "MiniGamePaywall_";

    [SerializeField]
    private bool _usePaywall;

    [SerializeField]
    private bool _hidePaywallOnPlay;

    [SerializeField]
    private int _morePlaysCost = 5;

    [SerializeField]
    private int _playsQuantity = 3;

    [SerializeField]
    private int _defaultNumPlays = 3;

    [SerializeField]
    private string _miniGameName;

    [SerializeField]
    private UILabel _numCoinsLabel;

    [SerializeField]
    private UILabel _numPlaysLabel;

    [SerializeField]
    private UILabel _morePlaysCostLabel;

    [SerializeField]
    private GameObject _startButtonObj;

    [SerializeField]
    private string _homeSceneName = "MainMenu";

    [SerializeField]
    private GameObject[] _paywallObjs;

    [SerializeField]
    private PrizeModel _prizeModel;

    [SerializeField]
    private UnityEngine.Events.UnityEvent _onGameStarted = new UnityEngine.Events.UnityEvent();

    [SerializeField]
    private UnityEngine.Events.UnityEvent _onGamePaused = new UnityEngine.Events.UnityEvent();

    [SerializeField]
    private UnityEngine.Events.UnityEvent _onGameResumed = new UnityEngine.Events.UnityEvent();

    [SerializeField]
    private MiniGameEvent _onActiveStateChanged = new MiniGameEvent();

    private int _numPlays;

    public bool PlayingGame { get; private set; }

    public bool Paused { get; private set; }

    public bool Active
    {
        // Active is true only while a game is running and not paused by the toybox.
        get { return !Paused && PlayingGame; }
    }

    public UnityEngine.Events.UnityEvent OnGameStarted
    {
        get { return _onGameStarted; }
    }

    public UnityEngine.Events.UnityEvent OnGamePaused
    {
        get { return _onGamePaused; }
    }

    public UnityEngine.Events.UnityEvent OnGameResumed
    {
        get { return _onGameResumed; }
    }

    public MiniGameEvent OnActiveStateChanged
    {
        get { return _onActiveStateChanged; }
    }

    public int NumPlays
    {
        get { return _numPlays; }
        set
        {
            // Negative values are clamped to 0. Each assignment updates the label and writes the
            // count to PlayerPrefs at once.
            _numPlays = Mathf.Max(0, value);
            _numPlaysLabel.text = _numPlays.ToString();
            PlayerPrefs.SetInt(MiniGamePaywallPrefix + _miniGameName, _numPlays);
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
        if (string.IsNullOrEmpty(_miniGameName))
        {
            throw new System.ApplicationException("No _miniGameName has been set in the Inspector.");
        }

        RateUsPopup.Show();

        if (_usePaywall)
        {
            // The backing field is set directly here, so loading does not write back to
            // PlayerPrefs. A first run gets _defaultNumPlays.
            _numPlays = PlayerPrefs.GetInt(MiniGamePaywallPrefix + _miniGameName, _defaultNumPlays);

            _morePlaysCostLabel.text = _morePlaysCost.ToString();
            _numCoinsLabel.text = Game.NumCoins.ToString();
            _numPlaysLabel.text = _numPlays.ToString();

            DisplayPaywall(true);
        }
        else
        {
            DisplayPaywall(false);
        }
    }

    private void ResumeGame()
    {
        Paused = false;
        _onGameResumed.Invoke();
        _onActiveStateChanged.Invoke(Active);
    }

    private void DisplayPaywall(bool show)
    {
        foreach (GameObject obj in _paywallObjs)
        {
            obj.SetActive(show);
        }
    }

    public void StartGame()
    {
        // The conditions short-circuit, so a purchase is tried only when the paywall is on and no
        // plays remain.
        bool canPlay = !_usePaywall || _numPlays > 0 || PurchaseMorePlays();

        if (canPlay)
        {
            if (_usePaywall)
            {
                // The pre-decrement goes through the NumPlays setter, which clamps, saves and
                // updates the label. With 0 plays, 10 coins and a cost of 5, the purchase leaves 5
                // coins and 3 plays, and starting then leaves 2.
                PlayerPrefs.SetInt(MiniGamePaywallPrefix + _miniGameName, --NumPlays);
                PlayerPrefs.Save();
            }

            if (_usePaywall)
            {
                DisplayPaywall(!_hidePaywallOnPlay);
            }

            _startButtonObj.SetActive(false);

            PlayingGame = true;

            _onGameStarted.Invoke();
            _onActiveStateChanged.Invoke(Active);
        }
    }

    public void FinishGame()
    {
        // A random prize is shown each time a game finishes.
        PrizePopup.Show(_miniGameName, _prizeModel);

        PlayingGame = false;
        _onActiveStateChanged.Invoke(Active);

        _startButtonObj.SetActive(true);

        if (_usePaywall)
        {
            DisplayPaywall(true);
        }
    }

    public void LeaveGame()
    {
        // The time scale is restored first, because the toybox popup sets it to 0 and it would
        // otherwise stay frozen in the home scene.
        Time.timeScale = 1;
        Game.showInterstitialAfterReturningFromMinigame = true;
        Application.LoadLevel(_homeSceneName);
    }

    public void OpenCoinStore()
    {
        CoinStorePopup popup = CoinStorePopup.Show();

        if (popup != null)
        {
            popup.OnClose.AddListener(() => { _numCoinsLabel.text = Game.NumCoins.ToString(); });
        }

        AudioManager.Play("buttons");
    }

    public void OpenToybox()
    {
        ToyboxPopup popup = ToyboxPopup.Show(_miniGameName, _prizeModel);

        // The game pauses only if the popup opened and a game is running. ResumeGame is hooked to
        // the popup closing to undo the pause.
        if (popup != null && PlayingGame)
        {
            Paused = true;
            _onGamePaused.Invoke();
            _onActiveStateChanged.Invoke(Active);

            popup.OnClose.AddListener(ResumeGame);
        }
    }

    public bool PurchaseMorePlays()
    {
        // When coins are short, the coin store opens and no play is granted.
        if (Game.NumCoins < _morePlaysCost)
        {
            OpenCoinStore();
            return false;
        }

        Game.NumCoins -= _morePlaysCost;
        _numCoinsLabel.text = Game.NumCoins.ToString();

        NumPlays += _playsQuantity;
        return true;
    }

    public void OnPurchaseMorePlaysClicked()
    {
        PurchaseMorePlays();
    }
}
