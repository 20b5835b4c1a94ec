/// <summary>
/// An entry of a weighted list: its Chance is its weight (see GetRandomFromWeightedList).
/// </summary>
public interface WeightedInterface
{
	float Chance { get; }
}
