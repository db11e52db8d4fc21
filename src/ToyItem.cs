/*
 * Shows one prize entry with an icon and a name. A locked entry swaps both for a mystery graphic
 * and the label "Mystery". Set fills the entry and works out the lock from a PlayerPrefs key built
 * from the game name and the sprite name. While the object is enabled, the mystery graphic replays
 * its tween.
 */
using UnityEngine;
using System;

public class ToyItem : MonoBehaviour
{
    public const string LockedName = "Mystery";

    [SerializeField]
    private string _prizeName;

    [SerializeField]
    private UILabel _nameLabel;

    [SerializeField]
    private UISprite _iconSprite;

    [SerializeField]
    private GameObject _mysteryObj;

    public string IconSpriteName
    {
        get
        {
            return _iconSprite.spriteName;
        }
    }

    private bool _locked;
    public bool Locked
    {
        get
        {
            return _locked;
        }
        set
        {
            _locked = value;
            // The mystery graphic and the icon are always shown opposite to each other.
            _mysteryObj.SetActive(_locked);
            _iconSprite.gameObject.SetActive(!_locked);
            _nameLabel.text = _locked ? LockedName : _prizeName;
        }
    }

    UITweener _mysteryTween;

    void OnEnable()
    {
        // The tweener is looked up once and then reused. If it is missing, enabling the object
        // throws.
        if (_mysteryTween == null)
            _mysteryTween = _mysteryObj.GetComponent<UITweener>();

        if (_mysteryTween == null)
            throw new ApplicationException("No UITweener component attached to _mysteryObj.");

        // Rewinds and replays the tween each time the object becomes active.
        _mysteryTween.ResetToBeginning();
        _mysteryTween.PlayForward();
    }

    void OnDisable()
    {
        if (_mysteryTween != null)
            _mysteryTween.enabled = false;
    }

    public void Set(string miniGameName, UIAtlas atlas, PrizeDefinition definition)
    {
        _iconSprite.atlas = atlas;
        _iconSprite.spriteName = definition.SpriteName;
        _iconSprite.MakePixelPerfect();
        // The sprite is sized to its pixels first, then halved.
        _iconSprite.transform.localScale = Vector3.one / 2;

        // Set before Locked so that an unlocked entry's label shows the new name.
        _prizeName = definition.PrizeName;

        // The entry is unlocked only if the key exists. Game "Soda" with sprite "Cup" checks
        // "Soda_Cup".
        Locked = !PlayerPrefs.HasKey(miniGameName.ToString() + "_" + definition.SpriteName);
    }
}
