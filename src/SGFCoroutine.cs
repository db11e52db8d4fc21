using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a routine inside a coroutine; an exception thrown by the routine is logged and ends it,
/// without breaking the coroutine that started it.
/// </summary>
public class SGFCoroutine
{
	public Coroutine Coroutine { get; set; }

	private IEnumerator _routine;

	public SGFCoroutine(IEnumerator routine)
	{
		_routine = routine;
	}

	/// <summary>
	/// Steps the routine and passes each yielded value on to the engine.
	/// </summary>
	public IEnumerator Run()
	{
		while (true)
		{
			try
			{
				if (!_routine.MoveNext())
				{
					yield break;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				yield break;
			}
			yield return _routine.Current;
		}
	}
}
