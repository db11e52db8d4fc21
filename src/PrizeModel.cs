using System;
using UnityEngine;

/// <summary>
/// Serializable prize data: an atlas plus name and sprite pairs, exposed through read-only
/// properties.
/// </summary>
[Serializable]
public class PrizeDefinition
{
    [SerializeField]
    private string _prizeName;

    [SerializeField]
    private string _spriteName;

    public string PrizeName
    {
        get { return _prizeName; }
    }

    public string SpriteName
    {
        get { return _spriteName; }
    }
}

[Serializable]
public class PrizeModel
{
    [SerializeField]
    private UIAtlas _atlas;

    [SerializeField]
    private PrizeDefinition[] _definitions;

    public UIAtlas Atlas
    {
        get { return _atlas; }
    }

    public PrizeDefinition[] Definitions
    {
        get { return _definitions; }
    }
}
