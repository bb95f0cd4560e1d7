/// <summary>
/// Star2's behaviour; its hide clip is Star4Hide, from its own type name.
/// </summary>
public class Star4 : Star2
{
}
