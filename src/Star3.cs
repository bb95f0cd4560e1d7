/// <summary>
/// Star2's behaviour; its hide clip is Star3Hide, from its own type name.
/// </summary>
public class Star3 : Star2
{
}
