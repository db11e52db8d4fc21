// Stand-in for NGUI's EventDelegate (plug-in not in the repo): a saved call, a method name on a target script.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	/// Runs the target's parameterless method of that name (private ones too). A destroyed target is skipped.
	public void Execute()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		MethodInfo m = null;
		for (Type t = mTarget.GetType(); t != null && m == null; t = t.BaseType)
			m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (m == null)
		{
			Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
			return;
		}
		try { m.Invoke(mTarget, null); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null) list[i].Execute();
	}

	/// Two delegates are equal when they hold the same target and method name.
	public override bool Equals(object obj)
	{
		EventDelegate d = obj as EventDelegate;
		if (d == null) return false;
		return mTarget == d.mTarget && mMethodName == d.mMethodName;
	}

	public override int GetHashCode()
	{
		return mMethodName != null ? mMethodName.GetHashCode() : 0;
	}
}
