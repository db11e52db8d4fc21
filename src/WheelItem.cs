using UnityEngine;

/// <summary>
/// Item to use for the selection wheel.
/// </summary>
public class WheelItem : LockableItem
{
	public delegate void WheelItemDelegate(WheelItem item);

    public event WheelItemDelegate WheelItemSelected;
	public float MoveDuration{ get {return _moveTween.duration;}}
	public Texture2D ItemTexture
	{
		get {return (Texture2D)_itemObj.GetComponent<Renderer>().material.mainTexture;}
		set 
		{
			_itemObj.GetComponent<Renderer>().material.mainTexture = value;
			Vector3 localScale = _itemObj.transform.localScale;
			// Width follows the texture's aspect ratio while height is kept, e.g. 512x256 gives x
			// = 2.
			localScale.x = (float)value.width / (float)value.height;
			_itemObj.transform.localScale = localScale;
		}
	}

	[SerializeField]
	private GameObject _itemObj;
	
    private TweenPosition _moveTween;

    [SerializeField]
    private float _moveHeight = 0.15f;

    void Start()
    {
        // Offsets along the item's own rotated up axis by _moveHeight. This is computed once, so
        // later rotation changes are not picked up.
        float angle = (transform.localEulerAngles.z + 90f) * Mathf.Deg2Rad;
		_moveTween = GetComponent<TweenPosition>();
        _moveTween.to = new Vector3(Mathf.Cos(angle) * _moveHeight, Mathf.Sin(angle) * _moveHeight, 0.05f);
    }
    
    void OnMouseDown()
    {
		// Taps are ignored while a popup is open or when nothing is subscribed.
		if (!MenuStack.HasPopups && WheelItemSelected != null)
        	WheelItemSelected(this);
    }

	/// <summary>
	/// Move The item towards the center of the selection wheel. 
	/// </summary>
    public void MoveUp()
    {
        // Forcing the factor makes every call play the full span, wherever the previous tween
        // stopped.
        _moveTween.tweenFactor = 0f;
        _moveTween.PlayForward();
    }
	
	/// <summary>
	/// Move the item away from the center of the selection wheel.
	/// </summary>
    public void MoveDown()
    {
        _moveTween.tweenFactor = 1f;
        _moveTween.PlayReverse();
    }
}
