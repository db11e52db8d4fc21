/*
 * Serializable UnityEvent carrying an int, so score listeners can be assigned in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class HoopEvent : UnityEvent<int> {

}
