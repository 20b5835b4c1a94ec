/// <summary>
/// The city the road runs through. The road's city is New York, and the code names it both ways:
/// csGranRun and the asset records say NewYork, the tile getters ask for City.
/// </summary>
public enum enCellTheme
{
	City,
	NewYork = City
}
