/// <summary>
/// Contract for anything sold: an integer cost and a description string.
/// </summary>
public interface IPurchasable
{
	int Cost();

	string Description();
}
