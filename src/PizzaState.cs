/// <summary>
/// A dropping pizza is Falling until it lands on the catcher or the stack.
/// </summary>
public enum PizzaState
{
	Falling,
	Landed
}
