using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Event for handling changes in the wheel object.
/// </summary>
[Serializable]
public class SelectionWheelEvent : UnityEvent<WheelItem> { }

/// <summary>
/// Selection wheel for Punch Cards
/// </summary>
public class SelectionWheel : MonoBehaviour
{
	/// <summary>
	/// Holds information about a wheel entry.
	/// <param name="texture">Texture to display on the inner wheel item.</param>
	/// <param name="locked">Locks the inner wheel item for randomization.</param>
	/// </summary>
	[Serializable]
	private class SelectionEntry
	{
		/// <summary>
		/// Texture for the inner wheel item to display.
		/// </summary>
		public Texture2D texture;

		/// <summary>
		/// Locks the inner wheel item for randomization purposes.
		/// </summary>
		public bool locked = true;
	}
	
	/// <summary>
	/// Flag indicating if the wheel is enabled/disabled.
	/// </summary>
	public bool WheelEnabled {
		get {
			// A Collider2D takes priority over a 3D Collider. With neither, the wheel reports as
			// disabled.
			if(GetComponent<Collider2D>() != null)
				return GetComponent<Collider2D>().enabled;
			else if(GetComponent<Collider>() != null)
				return GetComponent<Collider>().enabled;
			else
				return false;
		}
		set {
			if(GetComponent<Collider2D>() != null)
				GetComponent<Collider2D>().enabled = value;
			if(GetComponent<Collider>() != null)
				GetComponent<Collider>().enabled = value;
			// Item colliders are toggled too, so taps on individual items are blocked along with
			// drags.
			if(_items != null && _items.Length > 0) {
				foreach(WheelItem item in _items) {
					if(item.GetComponent<Collider2D>() != null)
						item.GetComponent<Collider2D>().enabled = value;
					if(item.GetComponent<Collider>() != null)
						item.GetComponent<Collider>().enabled = value;
				}
			}
		}
	}

	/// <summary>
	/// Gets or sets the index the wheel spins to.
	/// </summary>
	/// <value>The selected index.</value>
	public int SelectedIndex {
		get {
			return _index;
		}

		set {
			int prevIndex = _index;
			_index = GetValidIndex(value);
			if(prevIndex != _index) {
				// Snaps instantly without a tween. Events and sound fire only when the wrapped
				// index actually changes.
				_items[prevIndex].MoveDown();
				_items[_index].MoveUp();
				_eulerRotation.z = _index * _angleSlice;
				transform.localEulerAngles = _eulerRotation;
				_onSelectedItemChanged.Invoke(SelectedItem);
				AudioManager.Play("spin_tick");
			}
		}
	}

	/// <summary>
	/// Flag indicating if the wheel is spinning.
	/// </summary>
	public bool IsScrolling { get; private set;}

	/// <summary>
	/// Get the number of items in the wheel.
	/// </summary>
	/// <value>The number items.</value>
	public int NumItems{get { return _items.Length; }}

	/// <summary>
	/// Gets the selected texture.
	/// </summary>
	/// <value>The selected texture.</value>
	public Texture2D SelectedTexture{get{return SelectedItem.ItemTexture;}}

	/// <summary>
	/// Gets the selected item.
	/// </summary>
	/// <value>The selected item.</value>
	public WheelItem SelectedItem{get{return _items[_index];}}

	/// <summary>
	/// All wheel items that composed the selection wheel.
	/// </summary>
	public WheelItem[] Items{get{return _items;}}

	[SerializeField]
	private SelectionWheelEvent _onSelectedItemChanged = new SelectionWheelEvent();

	[SerializeField]
	private SelectionWheelEvent _onFinishedSpinning = new SelectionWheelEvent();
	
	/// <summary>
	/// Wheel Entries
	/// </summary>
	[SerializeField]
	private SelectionEntry[] _entries;
	
	/// <summary>
	/// Epsilon to provide a buffer before a wheel item movement completes.
	/// </summary>
	private const float Epsilon = 0.01f;
	
	/// <summary>
	/// Time interval to cover the inertia processing.
	/// </summary>
	private const float InertiaDuration = 0.25f;
	
	/// <summary>
	/// Euler angles rotation rate of 180 degrees.
	/// </summary>
	private const float RotationRate = 180f;
	
	/// <summary>
	/// Index to select.
	/// </summary>
	private int _index;
	
	/// <summary>
	/// Previous X position.
	/// </summary>
	private float _xPrev;
	
	/// <summary>
	/// Next X position.
	/// </summary>
	private float _xNext;
	
	/// <summary>
	/// Difference between the X positions.
	/// </summary>
	private float _xDiff;
	
	/// <summary>
	/// Rotation direction of the wheel object.
	/// </summary>
	private float _direction;

	/// <summary>
	/// Angle slice, given all wheel entries and 360 degrees, evently divided.
	/// </summary>
	private float _angleSlice;
	
	/// <summary>
	/// Reference to the running wheel movement routine.
	/// </summary>
	private Coroutine _moveToRoutine;

	/// <summary>
	/// Reference to TweenRotation attached to SelectionWheel.
	/// </summary>
	private TweenRotation _rotationTween;

	/// <summary>
	/// Euler rotation reference.
	/// </summary>
	private Vector3 _eulerRotation = Vector3.zero;

	/// <summary>
	/// Prefab for wheel items.
	/// </summary>
	[SerializeField]
	private GameObject _itemPrefab;

	/// <summary>
	/// All items composing the wheel.
	/// </summary>
	private WheelItem[] _items;

	void Awake()
	{
		// One slice per entry, e.g. 8 entries give 45 degrees each.
		_angleSlice = 360f / _entries.Length;
		_rotationTween = GetComponent<TweenRotation>();
		PopulateItems();
	}

	IEnumerator Start()
	{
		// Plays the intro spin, then raises item 0 once it has finished.
		_rotationTween.PlayForward();
		yield return new WaitForSeconds(_rotationTween.duration);
		if(_items != null && _items.Length > 0)
		   _items[0].MoveUp();
	}

	/// <summary>
	/// Populate items from the prefab.
	/// </summary>
	void PopulateItems()
	{

        GameObject item;
		Vector3 eulerRot = Vector3.zero;
		Vector3 localPosition = new Vector3 (0f, 0f, 0.05f);
		
		_items = new WheelItem[_entries.Length];
        
		for(int  i = 0; i < _entries.Length; i++)
		{
            item = GameObject.Instantiate(_itemPrefab);
            if (item != null)
            {
				_items[i] = item.GetComponent<WheelItem>();
				if(_items[i] != null)
				{
					// Item i sits at -i*slice, so rotating the wheel to +i*slice brings that item
					// to the same spot as item 0 at rest.
					eulerRot.z = -i * _angleSlice;
					_items[i].transform.parent = transform;
					_items[i].transform.localScale = Vector3.one;
					_items[i].transform.localPosition = localPosition;
					_items[i].transform.localEulerAngles = eulerRot;
					// Once the current game type is purchased, every entry is unlocked regardless
					// of its Inspector flag.
					_items[i].Locked = (Game.isPurchased(Game.currentGameType)) ? false : _entries[i].locked;
					_items[i].ItemTexture = _entries[i].texture;

					// Handle the item selected event.
					_items[i].WheelItemSelected += HandleWheelItemSelected;
				}
				else
				{
					// The prefab must carry a WheelItem. If Instantiate gives null, that slot
					// stays null.
					throw new System.ApplicationException("No WheelItem component attached to prefab.");
				}
            }
		}
	}

	void OnMouseDown()
	{
        if (MenuStack.HasPopups)
            return;

		// Both are reset so the first drag frame produces no movement.
		_xPrev = _xNext = Input.mousePosition.x;
		// Resyncs the stored angle with the real one, since a tween may have been stopped partway.
		_eulerRotation.z = transform.localEulerAngles.z;

		// If we click on the wheel while it's moving, update the stored angle
		// of the current rotation, and stop the tween.
		_rotationTween.enabled = false;
		if(_moveToRoutine != null){
			StopCoroutine(_moveToRoutine);
			_moveToRoutine = null;
		}
	}

	public void OnMouseDrag()
	{
        if (MenuStack.HasPopups)
            return;

		_xNext = Input.mousePosition.x;
		// Normalised by screen width, so a full-width drag turns the wheel 180 degrees and a
		// half-width drag 90.
		_xDiff = (_xNext - _xPrev) / Screen.width;
		_xPrev = _xNext;

		UpdateMotion();
	}

	void OnMouseUp()
	{
        if (MenuStack.HasPopups)
            return;

        // Stored so a new press or MoveToSelection can stop the coast.
        _moveToRoutine = StartCoroutine(ProcessInertia());
    }

	void HandleWheelItemSelected(WheelItem item)
	{
		for(int i = 0; i < _items.Length; i++)
		{
			if(_items[i] == item)
			{
				MoveToSelection(i);
				break;
			}
		}
	}

    /// <summary>
    /// Releases locks on all wheel items.
    /// Good to call if subscribing to events while the wheel is spinning
    /// and you want items to not be selectable.
    /// </summary>
    public void ReleaseLocks()
    {
        foreach(WheelItem item in _items) {
            item.Locked = false;
        }
    }

	/// <summary>
	/// Chooses a random position to tween to.
	/// <param name="releaseLocks">Releases locks on all wheel items.</param>
	/// </summary>
	public void MoveToRandomSelection(bool releaseLocks)
	{
		// With fewer than two items there is no other index to pick.
		if(_items.Length < 2){
			Debug.LogWarning("Must have more than 2 items in the wheel.");
			return;
		}

        int randomIndex = 0;

        if (releaseLocks)
        {
            ReleaseLocks();
        }

		// With no unlocked item besides the selected one there is nothing else to pick.
		if (!System.Array.Exists(_items, item => !item.Locked && item != SelectedItem))
			return;

		// Make sure not to select the same item.
		do {
			randomIndex = UnityEngine.Random.Range(0, _items.Length);
		} while (randomIndex == SelectedIndex || _items[randomIndex].Locked);

		MoveToSelection(randomIndex);
	}

    /// <summary>
    /// Force a selection index to select in the wheel.
    /// </summary>
    /// <param name="index">Index to match with the wheel items.</param>
    public void MoveToSelection(int index)
    {
        if (_moveToRoutine != null){
        	StopCoroutine(_moveToRoutine);
        }

        _moveToRoutine = StartCoroutine(ProcessMoveToSelection(index));
    }

    /// <summary>
    /// Moves the wheel to selection.
    /// </summary>
    /// <param name="index">Index to move to.</param>
    IEnumerator ProcessMoveToSelection(int index)
    {
	    // Lowers the old item before _index changes.
	    SelectedItem.MoveDown();

		// Tween our movement.
        _index = GetValidIndex(index);
        // Starts from the stored angle, and the target is stored back so the next drag or tween
        // begins from there.
        _rotationTween.from = _eulerRotation;
		_rotationTween.to = new Vector3(0f, 0f, _index * _angleSlice);
		_eulerRotation = _rotationTween.to;
		_rotationTween.ResetToBeginning();
		_rotationTween.PlayForward();
		
		// Once the tween has completed, center the item and trigger an event.
		yield return new WaitForSeconds(_rotationTween.duration);
		_items[_index].MoveUp();
		_onSelectedItemChanged.Invoke(SelectedItem);
		_onFinishedSpinning.Invoke(SelectedItem);
		AudioManager.Play("spin_tick");
    }
	
	/// <summary>
	/// Processes the inertia for wheel movement.
	/// </summary>
    IEnumerator ProcessInertia()
    {
		float multiplier = 4f;

		// Each frame sheds multiplier*deltaTime of the speed, about 6.7% at 60 fps. It stops below
		// 0.01, under 1.8 degrees per frame.
		while(Mathf.Abs(_xDiff) > Epsilon)
		{
			_xDiff -= _xDiff * multiplier * Time.deltaTime;
			UpdateMotion();
			yield return null;
		}
		_xDiff = 0f;
		
		float startAngle = _eulerRotation.z;
		float endAngle = _index * _angleSlice;

		// Both angles are wrapped into [0, 360), e.g. -30 becomes 330.
		while(startAngle < 0){
			startAngle += 360f;
		}
		while(endAngle < 0) {
			endAngle += 360f;
		}
		while(startAngle >= 360){
			startAngle -= 360f;
		}
		while(endAngle >= 360) {
			endAngle -= 360f;
		}

		_eulerRotation.z = startAngle;
		_rotationTween.from = _eulerRotation;
		_rotationTween.to = new Vector3(0f, 0f, endAngle);
		_eulerRotation = _rotationTween.to;
		_rotationTween.ResetToBeginning();
		_rotationTween.PlayForward();
		
		yield return new WaitForSeconds(_rotationTween.duration);
		// Only the finished event fires here, because UpdateMotion already raised the change
		// events during the coast.
		_onFinishedSpinning.Invoke(SelectedItem);
	}

	/// <summary>
	/// Updates the motion of the wheel object. Screen width used for wheel drag momentum.
	/// </summary>
	void UpdateMotion()
	{
		// Dragging right (positive diff) lowers the z angle.
		_eulerRotation.z -= _xDiff * RotationRate;
		transform.localEulerAngles = _eulerRotation;
		
		// Rounds to the nearest slice. With 45-degree slices, z = 100 gives round(2.22) = 2.
		int nextIndex = GetValidIndex((int)Mathf.Round(_eulerRotation.z / _angleSlice));
		if(nextIndex != _index)
		{
			_items[_index].MoveDown();
			_items[nextIndex].MoveUp();
			_index = nextIndex;
			_onSelectedItemChanged.Invoke(SelectedItem);
			AudioManager.Play("spin_tick");
		}
	}

	/// <summary>
	/// Gets the valid index.
	/// </summary>
	/// <returns>The valid index.</returns>
	/// <param name="index">Index to test for validity.</param>
	int GetValidIndex(int index)
	{
		// Throws on zero entries, so every index lookup needs at least one entry.
		if(_entries.Length == 0) {
			throw new System.ApplicationException("No entries provided in the Inspector.");
		}
	    // Wraps into [0, n). With 5 entries, -1 gives 4, 0 gives 0 and 7 gives 2.
	    if(index <= 0) {
			while(index <= 0){
				index += _entries.Length;
			}
		}
	    return index % _entries.Length;
	}
}
