using UnityEngine;

public class PrizePopup : Popup
{
    private const string PopupPrefabName = "Popups/Popup_Prize";

    [SerializeField]
    private UISprite _prizeSprite;

    [SerializeField]
    private UILabel _prizeLabel;

    [SerializeField]
    private ToyboxPopup _toyboxPopupPrefab;

    /// <summary>
    /// Picks one prize at random from the model, fills the prize popup with its sprite and name,
    /// and records it as won. The method throws if the model has no definitions or if the pushed
    /// popup has no PrizePopup component.
    /// </summary>
    public static PrizePopup Show(string miniGameName, PrizeModel model)
    {
        if (model.Definitions == null || model.Definitions.Length == 0)
        {
            throw new System.ApplicationException("No/invalid definitions found.");
        }

        // The upper bound is exclusive for integers, so each definition has an equal chance.
        int index = Random.Range(0, model.Definitions.Length);
        PrizeDefinition definition = model.Definitions[index];

        PrizePopup popup = MenuStack.PushPopup<PrizePopup>(PopupPrefabName);

        if (popup == null)
        {
            throw new System.ApplicationException("No PrizePopup component found.");
        }

        UISprite sprite = popup._prizeSprite;
        sprite.atlas = model.Atlas;
        sprite.spriteName = definition.SpriteName;
        sprite.MakePixelPerfect();
        // Scale is halved after MakePixelPerfect sets native size, so the sprite shows at half its
        // pixel size.
        sprite.transform.localScale *= 0.5f;

        popup._prizeLabel.text = definition.PrizeName;

        if (!string.IsNullOrEmpty(miniGameName))
        {
            // The flag key is the mini game name, an underscore and the sprite name. Winning the
            // same prize again rewrites the same key.
            PlayerPrefs.SetInt(miniGameName + "_" + definition.SpriteName, 1);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.LogWarning("No miniGameName set for PlayerPrefs key.");
        }

        AudioManager.Play("celebration");

        return popup;
    }
}
