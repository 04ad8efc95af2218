/// <summary>
/// Which helicopter of a level a BikeFollow is.
/// </summary>
public enum HeliCount
{
    First,
    Second,
    Third
}
