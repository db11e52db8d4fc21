/// <summary>
/// An SGFCoroutine started for a routine that yields values of type T.
/// </summary>
public class SGFCoroutine<T> : SGFCoroutine
{
	public SGFCoroutine(System.Collections.IEnumerator routine) : base(routine)
	{
	}
}
