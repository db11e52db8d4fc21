/// <summary>
/// An SGFCoroutine whose result is the last value of type T the routine yielded.
/// </summary>
public class SGFCoroutine<T> : SGFCoroutine
{
	public T Value { get; private set; }

	public SGFCoroutine(System.Collections.IEnumerator routine) : base(routine)
	{
	}

	protected override void Keep(object yielded)
	{
		if (yielded is T)
		{
			Value = (T)yielded;
		}
	}
}
