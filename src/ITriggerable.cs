/// <summary>
/// Single-method contract for objects that can be triggered without arguments.
/// </summary>
public interface ITriggerable
{
	void Trigger();
}
